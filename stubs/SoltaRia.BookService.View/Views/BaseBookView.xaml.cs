// Stand-in for the book-service view library's reader views: one view, named for each book screen.
using System.Windows.Controls;

namespace SoltaRia.BookService.View.Views
{
    public partial class BaseBookView : UserControl
    {
        public BaseBookView()
        {
            InitializeComponent();
        }
    }

    public class WebBookView : BaseBookView
    {
    }

    public class ZipFileView : BaseBookView
    {
    }
}
