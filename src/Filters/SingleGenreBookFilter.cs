/*
 * Leaf filter without children that keeps the books whose genre value equals one given genre
 * string.
 */
using System.Collections.Generic;
using System.Linq;
using MeltaDex.ViewModels;

#pragma warning disable CS1591
namespace MeltaDex.Filters
{
    public class SingleGenreBookFilter : BookFilter
    {
        public SingleGenreBookFilter(ICollection<LibraryBookViewModel> books, string genre)
            : base(books)
        {
            Genre = genre;
        }

        public override string DisplayText => Genre;

        public string Genre { get; set; }

        public override bool HasSubFilters => false;

        public override void RefreshResults()
        {
            // A null Genre matches nothing; otherwise each book's Genres is compared with Equals,
            // and the matches are copied into a new Results list.
            var booksCollection = Books.Where((item) => Genre != null && item.Book.Genres.Equals(Genre));
            Results = new List<LibraryBookViewModel>(booksCollection);
        }
    }
}
