/*
 * Pairs a book-service message with the library book view model it concerns, both fixed at
 * construction.
 */
using SoltaRia.BookService.Core.Messages;
using MeltaDex.ViewModels;

namespace MeltaDex.MeltaDexMessages
{
    public class LibraryBookViewModelMessage
    {
        public Message Message { get; }
        public LibraryBookViewModel ViewModel { get; }

        public LibraryBookViewModelMessage(Message message, LibraryBookViewModel viewModel)
        {
            Message = message;
            ViewModel = viewModel;
        }
    }
}
