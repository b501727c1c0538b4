// Stand-in for the book-service library's ChildDialogScreen: a small working replacement written from its callers here.
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using MahApps.Metro.SimpleChildWindow;

namespace SoltaRia.BookService.Core
{
    /// <summary>
    /// A screen shown in a modal child window, with the window as its view.
    /// </summary>
    public class ChildDialogScreen : Screen
    {
        public bool DialogResult { get; set; }

        public ChildWindow View { get; private set; }

        /// <summary>
        /// Shows the view, bound to this screen, modally over the main window. The window opens
        /// through the dispatcher, so the task comes back at once (the caller, such as a Loaded
        /// handler, goes on) and completes when the view closes.
        /// </summary>
        public Task Show(ChildWindow view)
        {
            View = view;
            view.DataContext = this;
            var closed = new TaskCompletionSource<bool>();
            view.Closed += (s, e) => closed.TrySetResult(DialogResult);

            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                Window owner = Application.Current.MainWindow;
                if (owner != null && owner != view && owner.IsLoaded)
                {
                    view.Owner = owner;
                    view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }
                view.ShowDialog();
            });
            return closed.Task;
        }

        public virtual void OK()
        {
            DialogResult = true;
            View?.Close();
        }

        public void Cancel()
        {
            View?.Close();
        }
    }
}
