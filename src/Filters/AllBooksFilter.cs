/*
 * Top-level filter that covers the whole collection. Its own results are all books sorted by
 * display title. Its sub-filters are one single-title filter per book, rebuilt by
 * RefreshSubFilters.
 */
using MeltaDex.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace MeltaDex.Filters
{
    public class AllBooksFilter : FilteredBookFilter
    {
        List<BookFilter> subFilters;

        public AllBooksFilter(ICollection<LibraryBookViewModel> books)
            : base(books)
        {
            subFilters = new List<BookFilter>();
        }

        public override string DisplayText
        {
            get { return Strings.Strings.All; }
        }

        public override bool HasSubFilters
        {
            get { return true; }
        }

        public override List<BookFilter> SubFilters
        {
            get { return subFilters; }
        }

        /// <summary>
        /// Replaces the base behaviour of copying the selected sub-filter's results. Because the
        /// SelectedSubFilter setter calls this override, choosing a title still leaves the full
        /// title-sorted list.
        /// </summary>
        public override void RefreshResults()
        {
            Results = new List<LibraryBookViewModel>(Books.OrderBy(b => b.DisplayTitle));
        }

        public override void RefreshSubFilters()
        {
            // Creates one entry per book, not per distinct title. Two books titled "X" give two
            // sub-filters, and each of them matches both books.
            var subFilters = Books
                .ToList()
                .ConvertAll(b => (BookFilter)new SingleBookFilter(Books, b.DisplayTitle));

            this.subFilters = new List<BookFilter>(subFilters);
        }
    }
}
