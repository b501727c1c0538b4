/*
 * Root filter whose results are every book and whose children are a fixed set of four filters
 * sharing the same book collection.
 */
using System.Collections.Generic;
using MeltaDex.ViewModels;

#pragma warning disable CS1591
namespace MeltaDex.Filters
{
    public class LibraryFilter : FilteredBookFilter
    {
        private readonly List<BookFilter> subFilters;

        public LibraryFilter(ICollection<LibraryBookViewModel> books)
            : base(books)
        {
            // The children are created once here, in display order: all books, authors, formats,
            // recent; the list is readonly and RefreshSubFilters leaves it alone.
            subFilters = new List<BookFilter>();
            subFilters.Add(new AllBooksFilter(books));
            subFilters.Add(new AuthorsFilter(books));
            subFilters.Add(new FormatsFilter(books));
            subFilters.Add(new RecentFilter(books));
        }

        public override string DisplayText => Strings.Strings.MyLibrary;

        public override bool HasSubFilters => true;

        public override List<BookFilter> SubFilters => subFilters;

        public override void RefreshResults()
        {
            // Copies the collection, so later changes to Books do not alter this Results list
            // until the next refresh.
            Results = new List<LibraryBookViewModel>(Books);
        }

        public override void RefreshSubFilters()
        {
            // no-op
        }
    }
}
