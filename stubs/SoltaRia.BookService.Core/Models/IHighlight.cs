// Stand-in for the book-service library's highlight interface: written from its callers here.
namespace SoltaRia.BookService.Core.Models
{
    public interface IHighlight
    {
        string Text { get; }

        string ChapterTitle { get; }
    }
}
