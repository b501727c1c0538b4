/*
 * Lets a caller show the view and hand a LibraryBookViewModel to OpenBook.
 */
using MeltaDex.ViewModels;

namespace MeltaDex.IViews
{
    public interface ILibraryView
    {
        void Show();

        void OpenBook(LibraryBookViewModel viewModel);
    }
}
