/*
 * Groups books by their combined author string. RefreshSubFilters collects each distinct non-empty
 * AllAuthors value, sorts the values, and wraps each one in a SingleAuthorFilter over the same
 * book collection. Results come from the base class, which copies whatever the selected author
 * filter produces.
 */
using MeltaDex.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace MeltaDex.Filters
{
    public class AuthorsFilter : FilteredBookFilter
    {
        List<BookFilter> subFilters;

        public AuthorsFilter(ICollection<LibraryBookViewModel> books)
            : base(books)
        {
            subFilters = new List<BookFilter>();
        }

        public override string DisplayText
        {
            get { return Strings.Strings.Authors; }
        }

        public override bool HasSubFilters
        {
            get { return true; }
        }

        public override List<BookFilter> SubFilters
        {
            get { return subFilters; }
        }

        public override void RefreshSubFilters()
        {
            // Books with null or empty AllAuthors get no entry. The whole string is the key, so
            // two different combined strings stay separate sub-filters even when they share a
            // name.
            var subFilters = Books
                .Where(item => !string.IsNullOrEmpty(item.AllAuthors))
                .Select(item => item.AllAuthors)
                .Distinct()
                .OrderBy(author => author)
                .ToList()
                .ConvertAll(authorstring => (BookFilter)new SingleAuthorFilter(Books, authorstring));

            this.subFilters = new List<BookFilter>(subFilters);
        }
    }
}
