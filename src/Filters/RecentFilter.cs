using MeltaDex.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace MeltaDex.Filters
{
    public class RecentFilter : FilteredBookFilter
    {
        private List<BookFilter> subFilters;

        public RecentFilter(ICollection<LibraryBookViewModel> books)
            : base(books)
        {
            subFilters = new List<BookFilter>();
        }

        public override string DisplayText => Strings.Strings.RecentlyRead;

        public override bool HasSubFilters => true;

        public override List<BookFilter> SubFilters => subFilters;

        public override void RefreshSubFilters()
        {
            // One sub-filter per distinct short date string of LastRead, in the current culture,
            // oldest day first. Unread books are left out, and reads at different times on one day
            // share a group.
            List<BookFilter> recentBookFilters = Books.Where(b => b.LastRead.HasValue).OrderBy(b => b.LastRead.Value).Select((item) => item.LastRead.Value.ToShortDateString()).Distinct().ToList().ConvertAll<BookFilter>(day => new SingleRecentFilter(Books, day));
            subFilters = new List<BookFilter>(recentBookFilters);
        }
    }
}
