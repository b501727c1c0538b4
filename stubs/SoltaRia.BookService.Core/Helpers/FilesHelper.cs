// Stand-in for the book-service library's FilesHelper: audio files and dropped files, written from its callers here.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace SoltaRia.BookService.Core.Helpers
{
    public static class FilesHelper
    {
        public static List<string> GetAudioFiles(List<string> files)
        {
            return files.Where(file => BookFactory.AudioExtensions.Contains(Extension(file))).ToList();
        }

        /// <summary>
        /// The paths of the files dropped with a WPF data object; a dropped folder gives the books
        /// below it. Any other data gives an empty list.
        /// </summary>
        public static List<string> GetFilesFromDropData(object data)
        {
            var files = new List<string>();

            if (data is IDataObject dataObject && dataObject.GetDataPresent(DataFormats.FileDrop)
                && dataObject.GetData(DataFormats.FileDrop) is string[] paths)
            {
                foreach (string path in paths)
                {
                    if (Directory.Exists(path))
                    {
                        files.AddRange(Directory.GetFiles(path, "*", SearchOption.AllDirectories)
                            .Where(file => BookFactory.EbookExtensions.Contains(Extension(file)) || BookFactory.AudioExtensions.Contains(Extension(file)))
                            .OrderBy(file => file));
                    }
                    else
                    {
                        files.Add(path);
                    }
                }
            }

            return files;
        }

        internal static string Extension(string path)
        {
            return Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
        }
    }
}
