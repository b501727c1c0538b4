// Stand-in for the book-service view library's ebook screen: a plain stand-in, not a reader.
using SoltaRia.BookService.Core.Interfaces;

namespace SoltaRia.BookService.View.ViewModels
{
    public class WebBookViewModel : BaseBookViewModel
    {
        public WebBookViewModel(IBaseBook book) : base(book)
        {
        }
    }
}
