/*
 * Defines the filter hierarchy that narrows one shared book collection. Every filter holds the
 * same Books reference and publishes a Results list with change notifications through
 * Caliburn.Micro's PropertyChangedBase. FilteredBookFilter adds a list of sub-filters and a
 * selected one; choosing a sub-filter refreshes that child and copies its Results upward. Leaf
 * filters keep books whose title, combined authors, last-read short date or first-file extension
 * equals their Name, and order the matches by Added.
 */
using SoltaRia.BookService.Core.Extensions;
using MeltaDex.ViewModels;
using Caliburn.Micro;
using System.Collections.Generic;
using System.Linq;

namespace MeltaDex.Filters
{
    public abstract class BookFilter : PropertyChangedBase
    {
        bool isFirstInStack = false;
        bool isLastInStack = false;
        /// <summary>
        /// Null until the first RefreshResults, so bindings and callers must allow a null list.
        /// </summary>
        List<LibraryBookViewModel> results = null;

        /// <summary>
        /// Holds the caller's collection by reference, so every filter sees later additions when it
        /// refreshes.
        /// </summary>
        public ICollection<LibraryBookViewModel> Books { get; }

        protected BookFilter(ICollection<LibraryBookViewModel> books)
        {
            Books = books;
        }

        public bool IsFirstInStack
        {
            get { return isFirstInStack; }
            // The internal setter lets code in this assembly mark a filter's position in a stack,
            // while views can only read and bind to it.
            internal set
            {
                isFirstInStack = value;
                NotifyOfPropertyChange(() => IsFirstInStack);
            }
        }

        public bool IsLastInStack
        {
            get { return isLastInStack; }
            internal set
            {
                isLastInStack = value;
                NotifyOfPropertyChange(() => IsLastInStack);
            }
        }

        public List<LibraryBookViewModel> Results
        {
            get { return results; }
            // Only replacing the list raises a notification. Adding items to the current list
            // raises none.
            set
            {
                results = value;
                NotifyOfPropertyChange(() => Results);
            }
        }

        public abstract string DisplayText { get; }

        public abstract bool HasSubFilters { get; }

        public abstract void RefreshResults();

        public override string ToString()
        {
            // Falls back to the base string when DisplayText is null or empty.
            return (!string.IsNullOrEmpty(DisplayText)) ? DisplayText : base.ToString();
        }
    }

    public abstract class FilteredBookFilter : BookFilter
    {
        protected FilteredBookFilter(ICollection<LibraryBookViewModel> books)
            : base(books)
        {
        }

        BookFilter selectedSubFilter;

        public BookFilter SelectedSubFilter
        {
            get { return selectedSubFilter; }
            // RefreshResults runs before the SelectedSubFilter notification, so listeners already
            // see the new Results. Setting null keeps the previous Results, because the base
            // RefreshResults then does nothing.
            set
            {
                selectedSubFilter = value;
                RefreshResults();
                NotifyOfPropertyChange(() => SelectedSubFilter);
            }
        }

        public abstract List<BookFilter> SubFilters { get; }

        public abstract void RefreshSubFilters();

        public override void RefreshResults()
        {
            if (SelectedSubFilter != null)
            {
                SelectedSubFilter.RefreshResults();
                // Shares the child's list instance instead of copying it.
                Results = SelectedSubFilter.Results;
            }
        }
    }

    public class SingleAuthorFilter : BookFilter
    {
        public SingleAuthorFilter(ICollection<LibraryBookViewModel> books, string name)
            : base(books)
        {
            Name = name;
        }

        public override string DisplayText
        {
            get { return Name; }
        }

        public override bool HasSubFilters
        {
            get { return false; }
        }

        public string Name { get; set; }

        public override void RefreshResults()
        {
            // Uses exact, case-sensitive string equality on the whole AllAuthors value and sorts
            // ascending by Added.
            var filter =
                Books
                .Where(item => !string.IsNullOrEmpty(item.AllAuthors))
                .Where(item => item.AllAuthors.Equals(Name))
                .OrderBy(a => a.Added);

            Results = new List<LibraryBookViewModel>(filter);
        }
    }

    public class SingleBookFilter : BookFilter
    {
        public SingleBookFilter(ICollection<LibraryBookViewModel> books, string name)
            : base(books)
        {
            Name = name;
        }

        public override string DisplayText
        {
            get { return Name; }
        }

        public override bool HasSubFilters
        {
            get { return false; }
        }

        public string Name { get; set; }

        public override void RefreshResults()
        {
            var sortable =
                Books
                .Where(item => !string.IsNullOrEmpty(item.DisplayTitle))
                .Where(item => item.DisplayTitle.Equals(Name))
                .OrderBy(a => a.Added);

            Results = new List<LibraryBookViewModel>(sortable);
        }
    }

    public class SingleRecentFilter : BookFilter
    {
        public SingleRecentFilter(ICollection<LibraryBookViewModel> books, string name)
            : base(books)
        {
            Name = name;
        }

        public override string DisplayText
        {
            get { return Name; }
        }

        public override bool HasSubFilters
        {
            get { return false; }
        }

        public string Name { get; set; }

        public override void RefreshResults()
        {
            // Compares the current-culture short date text, so Name must be formatted the same
            // way. Any time on the matching day qualifies, for example two reads at 09:00 and
            // 23:00 on one date.
            var filter = Books.Where(
                item => item.LastRead.HasValue && item.LastRead.Value.ToShortDateString() == Name);

            var orderedFilter = filter.OrderBy(a => a.Added);

            Results = new List<LibraryBookViewModel>(orderedFilter);
        }
    }

    public class SingleFormatFilter : BookFilter
    {
        public SingleFormatFilter(ICollection<LibraryBookViewModel> books, string name)
            : base(books)
        {
            Name = name;
        }

        public override string DisplayText
        {
            get { return Name; }
        }

        public override bool HasSubFilters
        {
            get { return false; }
        }

        public string Name { get; set; }

        public override void RefreshResults()
        {
            // Only the first file counts. The book matches when the value
            // GetUpperExtensionWithoutDot returns for that file equals Name exactly.
            var filter = Books.Where(item => !string.IsNullOrEmpty(item.Files.FirstOrDefault().GetUpperExtensionWithoutDot())).Where(item => item.Files.FirstOrDefault().GetUpperExtensionWithoutDot().Equals(Name));

            var orderedFilter = filter.OrderBy(a => a.Added);

            Results = new List<LibraryBookViewModel>(orderedFilter);
        }
    }
}
