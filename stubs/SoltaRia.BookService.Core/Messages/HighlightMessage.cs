// Stand-in for the book-service library's highlight messages: written from their callers here.
using SoltaRia.BookService.Core.Models;

namespace SoltaRia.BookService.Core.Messages
{
    public class HighlightMessage
    {
        public HighlightMessage(Message message, IHighlight highlight)
        {
            Messages = message;
            Highlight = highlight;
        }

        public Message Messages { get; }

        public IHighlight Highlight { get; }
    }

    public class BookHighlightMessage
    {
        public BookMessage BookMessage { get; set; }

        public HighlightMessage HighlightMessage { get; set; }
    }
}
