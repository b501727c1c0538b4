// Stand-in for the book-service view library's reader factory: a plain stand-in, not a reader; it loads the book and gives a screen showing its title, authors and file.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using SoltaRia.BookService.Core.Helpers;
using SoltaRia.BookService.Core.Interfaces;
using SoltaRia.BookService.Core.Messages;
using SoltaRia.BookService.View.ViewModels;
using Message = SoltaRia.BookService.Core.Messages.Message;

namespace SoltaRia.BookService.View
{
    public class BookViewModelFactory
    {
        /// <summary>
        /// Gives the message's book, or its first file loaded with the message's password, as a book
        /// screen. A book that wants a password publishes ErrorPassword for the same files, so the
        /// shell asks for it, and gives null; one that can't be loaded publishes ErrorBook, so the
        /// shell goes back, and gives null.
        /// </summary>
        public async Task<IScreen> CreateBookViewModel(BookMessage message)
        {
            try
            {
                IBaseBook book = message.Book ?? await BookHelper.LoadBookFileAsync(message.FilePaths.First(), message.Password ?? "");

                string extension = Path.GetExtension(book.FilePath).ToLowerInvariant();

                if (extension == ".zip" || extension == ".cbz")
                {
                    return new ZipFileViewModel(book);
                }

                return new WebBookViewModel(book);
            }
            catch (Exception ex) when (ex.Message.Contains(BookHelper.PasswordRequiredMessage))
            {
                await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new BookMessage(Message.ErrorPassword, message.FilePaths));
                return null;
            }
            catch (Exception ex)
            {
                IEventAggregator eventAggregator = IoC.Get<IEventAggregator>();
                await eventAggregator.PublishOnUIThreadAsync(new ErrorMessage(Message.ErrorBook, ex.Message));
                await eventAggregator.PublishOnUIThreadAsync(Message.ErrorBook);
                return null;
            }
        }
    }
}
