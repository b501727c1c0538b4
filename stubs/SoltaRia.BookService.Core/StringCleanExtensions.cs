// Stand-in for the book-service library's Clean() string extension: a small working replacement written from its callers here.
using System.Linq;

namespace SoltaRia.BookService.Core
{
    public static class StringCleanExtensions
    {
        /// <summary>
        /// The text without any whitespace or line break, as a pasted key needs.
        /// </summary>
        public static string Clean(this string text)
        {
            return new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }
    }
}
