// Stand-in for the book-service view library's book info view: a plain view of the book's details.
using System.Windows.Controls;

namespace SoltaRia.BookService.View.Views
{
    public partial class BookInfoView : UserControl
    {
        public BookInfoView()
        {
            InitializeComponent();
        }
    }
}
