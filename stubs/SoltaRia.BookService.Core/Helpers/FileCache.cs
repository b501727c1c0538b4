// Stand-in for the book-service library's FileCache: the cover cache, one image per book named by the MD5 of its path.
using System.IO;
using System.Linq;

namespace SoltaRia.BookService.Core.Helpers
{
    public static class FileCache
    {
        /// <summary>
        /// The cover cache folder; the bootstrapper sets it.
        /// </summary>
        public static string Folder { get; set; }

        /// <summary>
        /// The cached cover of the book at filePath, or null when there is none.
        /// </summary>
        public static string GetExistingCover(string filePath)
        {
            if (filePath == null || Folder == null || !Directory.Exists(Folder))
            {
                return null;
            }

            return Directory.GetFiles(Folder, Md5Utilities.CreateMD5FromString(filePath) + ".*").FirstOrDefault();
        }

        /// <summary>
        /// Stores a cover image for the book at filePath, keeping the image's extension.
        /// </summary>
        internal static void SaveCover(string filePath, Stream image, string extension)
        {
            if (Folder == null)
            {
                return;
            }

            Directory.CreateDirectory(Folder);
            using (FileStream file = File.Create(Path.Combine(Folder, Md5Utilities.CreateMD5FromString(filePath) + extension)))
            {
                image.CopyTo(file);
            }
        }
    }
}
