// Stand-in for the book-service library's reader setting types: no member is used here.
namespace SoltaRia.BookService.Core.Models
{
    public enum ZoomType
    {
        FitWidth,
        FitPage
    }

    public enum HtmlTheme
    {
        Light,
        Dark
    }
}
