/*
 * Presents one book's saved highlights as a searchable list grouped by chapter, and lets the user
 * jump to a highlight or drop one that was removed elsewhere. The constructor wraps the book's
 * highlights in view models, feeds them to a lazily created CollectionViewSource and hooks up the
 * filter. The filter reads SearchText only when the view is refreshed, so callers set SearchText
 * and then call RefreshFilter. Removal messages from the event aggregator update both this list
 * and the book's stored data, which is then saved.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SoltaRia.BookService.Core.Interfaces;
using SoltaRia.BookService.Core.Messages;
using SoltaRia.BookService.Core.Models;
using SoltaRia.BookService.View.ViewModels;
using SoltaRia.Common;
using SoltaRia.Common.Base;
using System.Windows.Data;
using System.Windows.Input;

namespace MeltaDex.ViewModels
{
    public class HighlightBookViewModel : PropertyChangedBase, IHandle<HighlightMessage>
    {
        private CollectionViewSource cvsHighlights;

        public IBaseBook Book { get; }

        public HighlightBookViewModel(IBaseBook book)
        {
            EventAggregator = IoC.Get<IEventAggregator>();
            EventAggregator?.SubscribeOnUIThread(this);

            Book = book;
            // When both lists have entries, the image highlights are kept, because the later
            // assignment replaces Highlights.
            if (Book.BookData?.Highlights.Any() == true)
            {
                Highlights = new ContinuousCollection<BaseHighlightViewModel<IHighlight>>(Book.BookData?.Highlights.Select(h => new BaseHighlightViewModel<IHighlight>(h)).ToList());
            }
            if (Book.BookData?.ImageHighlights.Any() == true)
            {
                Highlights = new ContinuousCollection<BaseHighlightViewModel<IHighlight>>(Book.BookData?.ImageHighlights.Select(h => new BaseHighlightViewModel<IHighlight>(h)).ToList());
            }

            SavedTime = Book.BookData?.SavedTime;

            View = new DelegateCommand<BaseHighlightViewModel<IHighlight>>(ViewMethod);

            // Grouping uses each item's ChapterTitle, so highlights from the same chapter appear
            // under one group header.
            CvsHighlights.Source = Highlights;
            CvsHighlights.GroupDescriptions.Add(new PropertyGroupDescription("ChapterTitle"));
            CvsHighlights.Filter += CvsHighlights_Filter;
        }


        public DateTime? SavedTime { get; set; }

        /// <summary>
        /// Runs once per item on each refresh. An empty search accepts everything and collapses the
        /// groups. Any single match expands them, and a search with no matches leaves the expansion
        /// as it was. For example, "love" matching one highlight out of five shows that one item
        /// and sets IsExpandedHighlights to true.
        /// </summary>
        private void CvsHighlights_Filter(object sender, FilterEventArgs e)
        {
            if (string.IsNullOrEmpty(SearchText))
            {
                e.Accepted = true;
                IsExpandedHighlights = false;
            }
            else
            {
                if (e.Item is BaseHighlightViewModel<IHighlight> item && item.Text.ContainsWithStringComparison(SearchText, StringComparison.OrdinalIgnoreCase))
                {
                    e.Accepted = true;
                    IsExpandedHighlights = true;
                }
                else
                {
                    e.Accepted = false;
                }
            }
        }

        private bool isExpandedHighlights;

        public bool IsExpandedHighlights
        {
            get => isExpandedHighlights;
            set
            {
                isExpandedHighlights = value;
                NotifyOfPropertyChange(() => IsExpandedHighlights);
            }
        }

        public bool AnyHighlightsContainsText(string text)
        {
            // Matches the way the filter does, ignoring case, so it can test a search term before
            // the view is refreshed.
            return Highlights.Any(h => h.Text.ContainsWithStringComparison(text, StringComparison.OrdinalIgnoreCase));
        }


        public void RefreshFilter()
        {
            CvsHighlights.View.Refresh();
        }

        #region Properties

        /// <summary>
        /// Created on first access, so the constructor's use of it is what builds it.
        /// </summary>
        public CollectionViewSource CvsHighlights => cvsHighlights ?? (cvsHighlights = new CollectionViewSource());

        public ICommand View { get; set; }

        private async void ViewMethod(BaseHighlightViewModel<IHighlight> viewModel)
        {
            // Bundles an open-book request for this file with a go-to-highlight request, so a
            // receiver can open the book and then move to the highlight. A null view model sends a
            // null highlight.
            BookHighlightMessage message = new BookHighlightMessage
            {
                BookMessage = new BookMessage(Message.OpenBook, new List<string> { Book.FilePath }),
                HighlightMessage = new HighlightMessage(Message.GoToHighlight, viewModel?.Highlight)
            };
            await EventAggregator.PublishOnUIThreadAsync(message);
        }

        private string searchText;
        public string SearchText
        {
            get => searchText;
            set
            {
                searchText = value;
                NotifyOfPropertyChange(() => SearchText);
            }
        }

        public ContinuousCollection<BaseHighlightViewModel<IHighlight>> Highlights { get; set; }

        public string Title => Book.DisplayTitle;

        /// <summary>
        /// Null when no cached cover file exists, rather than a path to a missing file.
        /// </summary>
        public string Cover => Book.CacheCoverExists() ? Book.CacheCoverPath : null;

        public string Authors => Book.AllAuthors;

        public IEventAggregator EventAggregator { get; }
        #endregion

        #region IHandle

        public Task HandleAsync(HighlightMessage message, CancellationToken cancellationToken)
        {
            if (message.Messages == Message.RemoveHighlight)
            {
                // Matches by reference, so only the same highlight instance is found, not an equal
                // copy.
                var highlightViewModel = Highlights.FirstOrDefault(h => ReferenceEquals(h.Highlight, message.Highlight));

                Highlights.Remove(highlightViewModel);

                // Book data is changed and saved right after the on-screen list, so the two stay
                // consistent.
                Book.BookData.RemoveHighlight(message.Highlight);
                Book.SaveBookData();
            }

            return Task.CompletedTask;
        }

        public void Remove(object context)
        {

        }
        #endregion
    }
}
