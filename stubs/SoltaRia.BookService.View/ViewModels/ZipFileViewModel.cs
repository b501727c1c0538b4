// Stand-in for the book-service view library's archive screen: a plain stand-in, not a reader.
using SoltaRia.BookService.Core.Interfaces;

namespace SoltaRia.BookService.View.ViewModels
{
    public class ZipFileViewModel : BaseBookViewModel
    {
        public ZipFileViewModel(IBaseBook book) : base(book)
        {
        }
    }
}
