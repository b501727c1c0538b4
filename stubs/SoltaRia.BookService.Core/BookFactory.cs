// Stand-in for the book-service library's BookFactory: a small working replacement written from its callers here (the formats the book loader opens).
using System.Linq;

namespace SoltaRia.BookService.Core
{
    public static class BookFactory
    {
        /// <summary>
        /// The ebook formats that BookHelper reads, without the dot.
        /// </summary>
        public static readonly string[] EbookExtensions = { "epub", "fb2", "pdf", "txt", "cbz", "zip" };

        /// <summary>
        /// The audio formats that make an audiobook, without the dot.
        /// </summary>
        public static readonly string[] AudioExtensions = { "mp3", "m4a", "m4b", "aac", "ogg", "wav", "wma", "flac" };

        /// <summary>
        /// The open dialog's filter: every format the loader opens, then ebooks and audio apart.
        /// </summary>
        public static string AddEbookFilter =>
            "Books and audiobooks|" + Patterns(EbookExtensions.Concat(AudioExtensions))
            + "|Ebooks|" + Patterns(EbookExtensions)
            + "|Audiobooks|" + Patterns(AudioExtensions);

        private static string Patterns(System.Collections.Generic.IEnumerable<string> extensions)
        {
            return string.Join(";", extensions.Select(e => "*." + e));
        }
    }
}
