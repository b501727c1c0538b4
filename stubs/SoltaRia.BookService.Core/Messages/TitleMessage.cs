// Stand-in for the book-service library's title message: written from its callers here.
namespace SoltaRia.BookService.Core.Messages
{
    public class TitleMessage
    {
        public TitleMessage(string title)
        {
            Title = title;
        }

        public string Title { get; }
    }
}
