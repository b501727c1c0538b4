// Stand-in for the book-service library's highlight: a text and its chapter, stored in the book data file.
namespace SoltaRia.BookService.Core.Models
{
    public class Highlight : IHighlight
    {
        public string Text { get; set; }

        public string ChapterTitle { get; set; }
    }
}
