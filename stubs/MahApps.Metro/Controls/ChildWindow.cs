// Stand-in for MahApps.Metro.SimpleChildWindow's ChildWindow: a small working replacement written from its callers here (a modal window over the main window).
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/simplechildwindow", "MahApps.Metro.SimpleChildWindow")]

namespace MahApps.Metro.SimpleChildWindow
{
    /// <summary>
    /// A window sized to its content; ChildDialogScreen.Show shows it modally over the main
    /// window, and Close() ends it.
    /// </summary>
    public class ChildWindow : Window
    {
        public ChildWindow()
        {
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
    }
}
