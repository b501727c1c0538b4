// Stand-in for the book-service library's error message: written from its callers here.
namespace SoltaRia.BookService.Core.Messages
{
    public class ErrorMessage
    {
        public ErrorMessage(Message message, string error, string title = null)
        {
            Messages = message;
            Error = error;
            Title = title;
        }

        public Message Messages { get; }

        public string Error { get; }

        public string Title { get; }
    }
}
