// Stand-in for the book-service library's user settings interface: no member is called through it here.
namespace SoltaRia.BookService.Core.Interfaces
{
    public interface IUserSettings
    {
    }
}
