// Stand-in for the book-service library's OPDS catalog browser: a plain stand-in screen, not rebuilt.
using Caliburn.Micro;

namespace SoltaRia.BookService.Opds.ViewModels
{
    /// <summary>
    /// Its view says that the catalog browser is not part of this build.
    /// </summary>
    public class OpdsBrowserViewModel : Screen
    {
    }
}
