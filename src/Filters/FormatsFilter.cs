/*
 * Groups the library by file format: on refresh it builds one SingleFormatFilter for each distinct
 * extension value.
 */
using SoltaRia.BookService.Core.Extensions;
using MeltaDex.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace MeltaDex.Filters
{
    public class FormatsFilter : FilteredBookFilter
    {
        private List<BookFilter> subFilters;

        public FormatsFilter(ICollection<LibraryBookViewModel> books)
            : base(books)
        {
            subFilters = new List<BookFilter>();
        }

        public override string DisplayText => Strings.Strings.Formats;

        public override bool HasSubFilters => true;

        public override List<BookFilter> SubFilters => subFilters;

        public override void RefreshSubFilters()
        {
            // Only each book's first file counts. The values are deduplicated and sorted with the
            // default string comparer, and a new list replaces subFilters, so a list fetched
            // earlier from SubFilters keeps its old contents.
            List<BookFilter> formatBookFilters = Books.Select((item) => item.Files.FirstOrDefault().GetUpperExtensionWithoutDot()).Distinct().OrderBy(ext => ext).ToList().ConvertAll<BookFilter>(ext => new SingleFormatFilter(Books, ext));
            subFilters = new List<BookFilter>(formatBookFilters);
        }
    }
}
