// Stand-in for the book-service library's application info interface: written from its callers here.
namespace SoltaRia.BookService.Core.Interfaces
{
    public interface IApplicationInfo
    {
        string AppId { get; }

        string StartupPath { get; }

        string Title { get; }

        string ProductName { get; }

        string Version { get; }
    }
}
