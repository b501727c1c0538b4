// Stand-in for the book-service library's text message: written from its callers here.
namespace SoltaRia.BookService.Core.Messages
{
    public class TextMessage
    {
        public TextMessage(Message message, string error)
        {
            Messages = message;
            Error = error;
        }

        public Message Messages { get; }

        public string Error { get; }
    }
}
