// Stand-in for the book-service library's HTML reader options: a plain stand-in, not rebuilt.
namespace SoltaRia.BookService.View.ViewModels
{
    public class Html5OptionsViewModel
    {
        /// <summary>
        /// Would pass the theme's brushes on to the HTML reader's pages. The stand-in reader has
        /// no HTML view to pass them to, so this does nothing.
        /// </summary>
        public static void SetThemeBrushes()
        {
        }
    }
}
