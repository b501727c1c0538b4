// Stand-in for the book-service library's GetUpperExtensionWithoutDot extension: written from its callers here.
using System.IO;

namespace SoltaRia.BookService.Core.Extensions
{
    public static class PathExtensions
    {
        /// <summary>
        /// "a.epub" gives "EPUB"; a path without an extension gives "", a null path null.
        /// </summary>
        public static string GetUpperExtensionWithoutDot(this string path)
        {
            return Path.GetExtension(path)?.TrimStart('.').ToUpperInvariant();
        }
    }
}
