// Stand-in for the book-service library's OPDS catalog view: a plain stand-in, not rebuilt.
using System.Windows.Controls;

namespace SoltaRia.BookService.Opds.Views
{
    public partial class OpdsBrowserView : UserControl
    {
        public OpdsBrowserView()
        {
            InitializeComponent();
        }
    }
}
