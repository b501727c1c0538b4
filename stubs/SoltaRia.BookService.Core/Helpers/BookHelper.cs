// Stand-in for the book-service library's BookHelper: loads a book file with its title, authors and genres, written from its callers here.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using SoltaRia.BookService.Core.Interfaces;
using SoltaRia.BookService.Core.Models;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Exceptions;

namespace SoltaRia.BookService.Core.Helpers
{
    public static class BookHelper
    {
        private static readonly XNamespace Dc = "http://purl.org/dc/elements/1.1/";

        /// <summary>
        /// The text of the error that a protected PDF throws without its password; callers look
        /// for it to ask for the password.
        /// </summary>
        public const string PasswordRequiredMessage = "Password required or incorrect password";

        /// <summary>
        /// Loads the book at path: EPUB, FB2 and PDF give their own title and authors (EPUB and FB2
        /// their genres too), the other formats the file name; an audio file gives an audiobook. A
        /// missing file, an unknown format or a file that is not what its extension says throws. A
        /// PDF is opened with the password; a protected one without it throws.
        /// </summary>
        public static Task<IBaseBook> LoadBookFileAsync(string path, string password)
        {
            return Task.Run(() => LoadBookFile(path, password));
        }

        private static IBaseBook LoadBookFile(string path, string password)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The file does not exist: " + path, path);
            }

            string extension = FilesHelper.Extension(path);
            BaseBook book;

            if (BookFactory.AudioExtensions.Contains(extension))
            {
                book = new AudioBook { DisplayTitle = AudioTitle(path) };
            }
            else
            {
                book = new EBook { DisplayTitle = Path.GetFileNameWithoutExtension(path) };

                switch (extension)
                {
                    case "epub":
                        ReadEpub(path, book);
                        break;
                    case "fb2":
                        ReadFb2(path, book);
                        break;
                    case "pdf":
                        ReadPdf(path, password, book);
                        break;
                    case "cbz":
                    case "zip":
                        using (FileStream stream = File.OpenRead(path))
                        using (new ZipArchive(stream))
                        {
                        }
                        break;
                    case "txt":
                        break;
                    default:
                        throw new NotSupportedException("This format can't be opened: " + Path.GetFileName(path));
                }
            }

            book.FilePath = path;
            book.Identifier = Md5Utilities.CreateMD5FromString(path);
            book.LastAccess = File.GetLastAccessTime(path);
            book.ReLoadBookData();

            return book;
        }

        /// <summary>
        /// The folder's name when it holds several audio files (an audiobook's folder), else the
        /// file's name.
        /// </summary>
        private static string AudioTitle(string path)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            bool severalFiles = FilesHelper.GetAudioFiles(Directory.GetFiles(folder).ToList()).Count > 1;

            return severalFiles ? Path.GetFileName(folder) : Path.GetFileNameWithoutExtension(path);
        }

        private static void SetMetadata(BaseBook book, string title, List<string> authors, IEnumerable<string> genres)
        {
            if (!string.IsNullOrWhiteSpace(title))
            {
                book.DisplayTitle = title.Trim();
            }

            authors = authors.Where(a => !string.IsNullOrWhiteSpace(a)).Select(a => a.Trim()).ToList();
            book.AllAuthors = string.Join(", ", authors);
            book.Creator = authors.FirstOrDefault();
            book.Genres = string.Join(", ", genres.Where(g => !string.IsNullOrWhiteSpace(g)).Select(g => g.Trim()));
        }

        /// <summary>
        /// EPUB: container.xml names the package document, whose dc:title, dc:creator and
        /// dc:subject give the metadata. A cover image named by the package goes to the cover cache.
        /// </summary>
        private static void ReadEpub(string path, BaseBook book)
        {
            using (FileStream stream = File.OpenRead(path))
            using (var zip = new ZipArchive(stream))
            {
                XDocument container = LoadXml(zip, "META-INF/container.xml");
                string packagePath = container.Descendants().FirstOrDefault(e => e.Name.LocalName == "rootfile")?.Attribute("full-path")?.Value
                    ?? throw new InvalidDataException("The EPUB names no package document: " + Path.GetFileName(path));
                XDocument package = LoadXml(zip, packagePath);

                SetMetadata(book,
                    package.Descendants(Dc + "title").FirstOrDefault()?.Value,
                    package.Descendants(Dc + "creator").Select(e => e.Value).ToList(),
                    package.Descendants(Dc + "subject").Select(e => e.Value));

                if (FileCache.GetExistingCover(path) == null)
                {
                    SaveEpubCover(zip, package, packagePath, path);
                }
            }
        }

        private static void SaveEpubCover(ZipArchive zip, XDocument package, string packagePath, string path)
        {
            string coverId = package.Descendants().FirstOrDefault(e => e.Name.LocalName == "meta" && (string)e.Attribute("name") == "cover")?.Attribute("content")?.Value;
            string href = package.Descendants()
                .Where(e => e.Name.LocalName == "item")
                .FirstOrDefault(e => (coverId != null && (string)e.Attribute("id") == coverId)
                    || ((string)e.Attribute("properties") ?? "").Split(' ').Contains("cover-image"))
                ?.Attribute("href")?.Value;
            if (href == null)
            {
                return;
            }

            // Hrefs are relative to the package document's folder.
            int slash = packagePath.LastIndexOf('/');
            string entryPath = (slash < 0 ? "" : packagePath.Substring(0, slash + 1)) + Uri.UnescapeDataString(href);
            ZipArchiveEntry entry = zip.GetEntry(entryPath);
            if (entry != null)
            {
                using (Stream image = entry.Open())
                {
                    FileCache.SaveCover(path, image, Path.GetExtension(entryPath));
                }
            }
        }

        private static XDocument LoadXml(ZipArchive zip, string entryPath)
        {
            ZipArchiveEntry entry = zip.GetEntry(entryPath)
                ?? throw new InvalidDataException("The EPUB has no " + entryPath + ".");
            using (Stream stream = entry.Open())
            {
                return LoadXml(stream);
            }
        }

        private static XDocument LoadXml(Stream stream)
        {
            using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                return XDocument.Load(reader);
            }
        }

        /// <summary>
        /// FB2: description/title-info holds book-title, the authors' first, middle and last names,
        /// and the genres.
        /// </summary>
        private static void ReadFb2(string path, BaseBook book)
        {
            XDocument document;
            using (FileStream stream = File.OpenRead(path))
            {
                document = LoadXml(stream);
            }
            if (document.Root.Name.LocalName != "FictionBook")
            {
                throw new InvalidDataException("Not an FB2 book: " + Path.GetFileName(path));
            }

            XElement titleInfo = document.Root.Descendants().FirstOrDefault(e => e.Name.LocalName == "title-info");
            if (titleInfo == null)
            {
                return;
            }

            SetMetadata(book,
                Children(titleInfo, "book-title").FirstOrDefault()?.Value,
                Children(titleInfo, "author")
                    .Select(author => string.Join(" ", new[] { "first-name", "middle-name", "last-name" }
                        .Select(part => Children(author, part).FirstOrDefault()?.Value?.Trim())
                        .Where(part => !string.IsNullOrEmpty(part))))
                    .ToList(),
                Children(titleInfo, "genre").Select(e => e.Value));
        }

        private static IEnumerable<XElement> Children(XElement element, string localName)
        {
            return element.Elements().Where(e => e.Name.LocalName == localName);
        }

        /// <summary>
        /// PDF, read through PdfPig with the password: the document information's title and
        /// author. A protected PDF opened without its password, or with a wrong one, throws the
        /// text that the callers look for to ask for it.
        /// </summary>
        private static void ReadPdf(string path, string password, BaseBook book)
        {
            try
            {
                using (PdfDocument document = PdfDocument.Open(path, new ParsingOptions { Password = password }))
                {
                    SetMetadata(book, document.Information.Title, new List<string> { document.Information.Author }, new string[0]);
                }
            }
            catch (PdfDocumentEncryptedException ex)
            {
                throw new UnauthorizedAccessException(PasswordRequiredMessage + ": " + Path.GetFileName(path), ex);
            }
        }
    }
}
