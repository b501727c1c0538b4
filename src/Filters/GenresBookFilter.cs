/*
 * Top-level genre filter that reports having sub-filters but never builds any, so its list stays
 * as the constructor left it.
 */
using System.Collections.Generic;
using MeltaDex.ViewModels;

#pragma warning disable CS1591
namespace MeltaDex.Filters
{
    public class GenresBookFilter : FilteredBookFilter
    {
        private List<BookFilter> subFilters;

        public GenresBookFilter(ICollection<LibraryBookViewModel> books)
            : base(books)
        {
            subFilters = new List<BookFilter>();
        }

        public override string DisplayText => Strings.Strings.Genres;

        public override bool HasSubFilters => true;

        public override List<BookFilter> SubFilters => subFilters;

        /// <summary>
        /// The body is empty, so refreshing leaves SubFilters as the empty list from the
        /// constructor.
        /// </summary>
        public override void RefreshSubFilters()
        {
        }
    }
}
