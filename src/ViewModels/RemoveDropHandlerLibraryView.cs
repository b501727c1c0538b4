/*
 * Acts as a drag-and-drop target that removes a library book from the LibraryViewModel when it is
 * dropped here. Data of any other type is ignored on drop.
 */
using GongSolutions.Wpf.DragDrop;
using System.Windows;

namespace MeltaDex.ViewModels
{
    public class RemoveDropHandlerLibraryView : IDropTarget
    {
        public LibraryViewModel ViewModel { get; }

        public RemoveDropHandlerLibraryView(LibraryViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public void DropHint(IDropHintInfo dropHintInfo)
        {
        }

        public void DragEnter(IDropInfo dropInfo)
        {
        }

        /// <summary>
        /// Runs on every drag-over event, flagging the library as dragging and offering a Move
        /// effect so the drop can be accepted.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            ViewModel.IsDragging = true;
            dropInfo.Effects = DragDropEffects.Move;
        }

        public void DragLeave(IDropInfo dropInfo)
        {
        }

        /// <summary>
        /// The dragging flag is cleared before the type check, so it resets even when the dropped
        /// data is not a book.
        /// </summary>
        public void Drop(IDropInfo dropInfo)
        {
            ViewModel.IsDragging = false;
            if (dropInfo.Data is LibraryBookViewModel bookView)
            {
                ViewModel.RemoveBook(bookView);
            }
        }
    }
}
