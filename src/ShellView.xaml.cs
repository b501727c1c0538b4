using System.Windows;

namespace MeltaDex
{
    /// <summary>
    /// The main window; its view model is the ShellViewModel.
    /// </summary>
    public partial class ShellView : Window
    {
        public ShellView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Restores the window from minimized, shows it and brings it to the front. Switching
        /// Topmost on and off raises it above other programs' windows.
        /// </summary>
        public void ActivateWindow()
        {
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }

            Show();
            Activate();
            Topmost = true;
            Topmost = false;
            Focus();
        }
    }
}
