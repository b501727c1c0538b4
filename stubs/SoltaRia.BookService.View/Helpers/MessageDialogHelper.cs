// Stand-in for the book-service library's MessageDialogHelper: a small working replacement written from its callers here, on top of the dialog coordinator.
using System.Threading.Tasks;
using System.Windows.Controls;
using Caliburn.Micro;
using MahApps.Metro.Controls.Dialogs;
using SoltaRia.BookService.Core.Messages;

namespace SoltaRia.BookService.View.Helpers
{
    /// <summary>
    /// Every method may be called from any thread; the dialogs run on the UI thread.
    /// </summary>
    public static class MessageDialogHelper
    {
        public static Task ShowMessageAsync(string title, string message)
        {
            return IoC.Get<IDialogCoordinator>().ShowMessageAsync(null, title, message, MessageDialogStyle.Affirmative, new MetroDialogSettings());
        }

        public static Task ShowProgramErrorAsync(string message)
        {
            return ShowMessageAsync("Error", message);
        }

        /// <summary>
        /// Shows the error. Going back is left to the callers' own messages (the reader publishes
        /// ErrorBook, which the shell handles), so back changes nothing here.
        /// </summary>
        public static Task ShowErrorAndBackAsync(string title, string message, bool back)
        {
            return ShowMessageAsync(title, message);
        }

        public static Task<MessageDialogResult> QuestionDialogAsync(string title, string message)
        {
            return IoC.Get<IDialogCoordinator>().ShowMessageAsync(null, title, message, MessageDialogStyle.AffirmativeAndNegative, new MetroDialogSettings());
        }

        /// <summary>
        /// Asks for a password; null when the dialog is cancelled or closed.
        /// </summary>
        public static Task<LoginDialogData> EnterPasswordDialogAsync()
        {
            return DialogCoordinator.OnUIThread(() =>
            {
                var passwordBox = new PasswordBox();
                var result = DialogCoordinator.ShowDialog("Password", "This book is protected. Enter its password:", passwordBox, MessageDialogStyle.AffirmativeAndNegative, new MetroDialogSettings());
                return result == MessageDialogResult.Affirmative ? new LoginDialogData { Password = passwordBox.Password } : null;
            });
        }

        /// <summary>
        /// Asks for the password of the message's files and, unless the prompt is cancelled, opens
        /// them again with it.
        /// </summary>
        public static async Task EnterPasswordDialogAsync(BookMessage message)
        {
            LoginDialogData loginData = await EnterPasswordDialogAsync();
            if (loginData != null)
            {
                await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new BookMessage(Message.OpenBook, message.FilePaths) { Password = loginData.Password });
            }
        }
    }
}
