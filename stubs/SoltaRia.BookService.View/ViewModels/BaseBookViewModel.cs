// Stand-in for the book-service view library's book screen: a plain stand-in, not a reader; it shows the book's title, authors and file.
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using SoltaRia.BookService.Core.Interfaces;
using SoltaRia.BookService.Core.Messages;
using Message = SoltaRia.BookService.Core.Messages.Message;

namespace SoltaRia.BookService.View.ViewModels
{
    public class BaseBookViewModel : Screen, IHandle<HighlightMessage>
    {
        private string highlightText;

        public BaseBookViewModel(IBaseBook book)
        {
            Book = book;
            DisplayName = book.DisplayTitle;
        }

        public IBaseBook Book { get; }

        public string Title => Book.DisplayTitle;

        public string Authors => Book.AllAuthors;

        public string FilePath => Book.FilePath;

        /// <summary>
        /// The text of the highlight that GoToHighlight went to.
        /// </summary>
        public string HighlightText
        {
            get => highlightText;
            set
            {
                highlightText = value;
                NotifyOfPropertyChange(() => HighlightText);
            }
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);

            IoC.Get<IEventAggregator>().SubscribeOnUIThread(this);
            await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new TitleMessage(Book.DisplayTitle), cancellationToken);
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            IoC.Get<IEventAggregator>().Unsubscribe(this);

            await base.OnDeactivateAsync(close, cancellationToken);
        }

        public Task HandleAsync(HighlightMessage message, CancellationToken cancellationToken)
        {
            if (message.Messages == Message.GoToHighlight)
            {
                HighlightText = message.Highlight?.Text;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The library stamps the book's last reading on BookClosed; the shell goes back on
        /// CloseReader.
        /// </summary>
        public async Task Close()
        {
            await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(Message.BookClosed);
            await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(Message.CloseReader);
        }
    }
}
