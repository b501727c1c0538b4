/*
 * Shows a searchable, newest-first list of the books that carry text or image highlights. When the
 * view loads, it takes the books held by the shared library view model, reloads their data on a
 * worker thread, keeps those with highlights and binds them to a filtered, sorted collection view.
 * Each search term is pushed into each book's own highlight filter as the view refilters.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Policy;
using System.Threading.Tasks;
using SoltaRia.BookService.Core.Messages;
using SoltaRia.BookService.View.ViewModels;
using Caliburn.Micro;
using SoltaRia.BookService.Core.Models;
using SoltaRia.Common;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace MeltaDex.ViewModels
{
    public class HighlightsLibraryViewModel : Screen
    {
        #region  private fields

        private bool isBusy;
        private string searchText;

        private CollectionViewSource cvsBooks;

        #endregion

        #region ctor

        public HighlightsLibraryViewModel()
        {
            CvsBooks.Filter += CvsBooks_Filter;
            CvsBooks.SortDescriptions.Add(new SortDescription("SavedTime", ListSortDirection.Descending));
        }

        protected override async void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);

            await LoadBooksAsync();
        }

        #endregion

        #region  public properties

        public bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                NotifyOfPropertyChange(() => IsBusy);
            }
        }

        public void Home()
        {
            IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(Message.Home);
        }

        #endregion

        #region  private methods

        public async Task LoadBooksAsync()
        {
            IsBusy = true;

            var libraryVm = IoC.Get<LibraryViewModel>();
            var books = libraryVm.Books;

            // Reloading runs off the UI thread; after the await, Books and the view source are set
            // on the calling context.
            await Task.Run(() =>
            {
                foreach (var book in books)
                {
                    book.Book?.ReLoadBookData();
                }
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(0.5));
            });
            // Books with no loaded data, or with no text and no image highlights, are left out.
            Books = new ContinuousCollection<HighlightBookViewModel>(books
                .Where(b => b.Book?.BookData != null &&
                            (b.Book.BookData.Highlights.Any() || b.Book.BookData.ImageHighlights.Any()))
                .Select(b => new HighlightBookViewModel(b.Book)).ToList());
            CvsBooks.Source = Books;

            IsBusy = false;
        }

        private void CvsBooks_Filter(object sender, FilterEventArgs e)
        {
            if (e.Item is not HighlightBookViewModel book)
            {
                return;
            }

            // The book gets the term before its own filter refreshes, so the emptiness check below
            // sees current results.
            book.SearchText = SearchText;
            book.RefreshFilter();

            // For example, with the term "war", a book titled "War and Peace" stays visible even
            // with no matching highlight.
            e.Accepted = !book.CvsHighlights.View.IsEmpty || book.Title.ContainsWithStringComparison(SearchText, StringComparison.OrdinalIgnoreCase);
        }
        #endregion

        #region Properties

        public string SearchText
        {
            get => searchText;
            set
            {
                searchText = value;
                NotifyOfPropertyChange(() => SearchText);

                // Refiltering waits for three or more characters: "ab" leaves the list as it is,
                // while "abc" or clearing the box refilters.
                if (string.IsNullOrEmpty(SearchText) || SearchText.Length > 2)
                {
                    CvsBooks.View.Refresh();
                }
            }
        }

        /// <summary>
        /// Created lazily, so the filter and sort attached in the constructor stay on the instance
        /// that is bound.
        /// </summary>
        public CollectionViewSource CvsBooks => cvsBooks ??= new();

        public ContinuousCollection<HighlightBookViewModel> Books { get; set; }
        public HighlightBookViewModel SelectedBook { get; set; }

        #endregion

        #region Methods

        public void RefreshFilter()
        {
            CvsBooks.View.Refresh();
        }

        public async Task Remove(BaseHighlightViewModel<IHighlight> context)
        {
            // After the removal message is published, refiltering drops a book that has no
            // matching highlights left.
            await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new HighlightMessage(Message.RemoveHighlight, context.Highlight));
            RefreshFilter();
        }

        #endregion

    }
}
