/*
 * Builds a small library on disk (two FB2 books by one author, an EPUB with two creators and a
 * plain text file) and loads each file through BookHelper into a LibraryBookViewModel. It then
 * drives one FilterStackViewModel through the authors, formats and recent filters, checking the
 * groups each one offers and the books each group keeps. Each time, pushing the root filter again
 * must pop the stack back to it with all four books. The view models and filters share one
 * EventAggregator, reached through IoC.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using MeltaDex.Filters;
using MeltaDex.ViewModels;
using SoltaRia.BookService.Core.Helpers;
using Xunit;

namespace MeltaDex.Tests
{
    public class FilterTests
    {
        [Fact]
        public async Task AuthorsAndFormatsNarrowTheLibraryAndPoppingReturnsToMyLibrary()
        {
            var eventAggregator = new EventAggregator();
            // Any IoC.Get<IEventAggregator>() made during the test gets this aggregator, and every
            // other type resolves to null.
            IoC.GetInstance = (type, key) => type == typeof(IEventAggregator) ? eventAggregator : null;

            string folder = Path.Combine(TestHome.Folder, "filter-books");
            Directory.CreateDirectory(folder);
            string first = WriteFb2(folder, "first.fb2", "First Tale");
            string second = WriteFb2(folder, "second.fb2", "Second Tale");
            string epub = WriteEpub(folder, "third.epub");
            // With no metadata, the text file is expected to take its title from the file name
            // ("notes") and to add a TXT format.
            string text = Path.Combine(folder, "notes.txt");
            File.WriteAllText(text, "notes");

            var books = new List<LibraryBookViewModel>();
            foreach (string path in new[] { first, second, epub, text })
            {
                // The password is empty and each view model gets a one-item list holding its own
                // path.
                books.Add(new LibraryBookViewModel(await BookHelper.LoadBookFileAsync(path, ""), new List<string> { path }));
            }
            // FB2 and EPUB titles come from book-title and dc:title, in loading order.
            Assert.Equal(new[] { "First Tale", "Second Tale", "Third Tale", "notes" }, books.Select(b => b.DisplayTitle));

            var stack = new FilterStackViewModel(books);
            // The bottom filter is kept so that pushing it later pops the stack back to the full
            // library.
            BookFilter myLibrary = stack.PeekFilter();

            stack.PushOrPopToFilter(stack.DisplayResults.OfType<AuthorsFilter>().Single());
            // Both FB2 files give the same first, middle and last name, so they form one group.
            // The EPUB's two creators are joined with ", ", and the text file, having no author,
            // gives no group.
            Assert.Equal(new[] { "Anna Maria Berg", "Carl Dahl, Eva Falk" }, stack.DisplayResults.Select(f => f.DisplayText));
            stack.PushOrPopToFilter(stack.DisplayResults[0]);
            Assert.Equal(new[] { first, second }, stack.PeekFilter().Results.Select(b => b.Book.FilePath));

            // Pushing a filter that is already in the stack pops back to it rather than adding it
            // again.
            stack.PushOrPopToFilter(myLibrary);
            Assert.Equal(new[] { myLibrary }, stack.FilterStack);
            Assert.True(myLibrary.IsLastInStack);
            Assert.Equal(4, myLibrary.Results.Count);

            stack.PushOrPopToFilter(stack.DisplayResults.OfType<FormatsFilter>().Single());
            // Formats are the upper-case extensions without the dot, in alphabetical order, so
            // index 1 is FB2.
            Assert.Equal(new[] { "EPUB", "FB2", "TXT" }, stack.DisplayResults.Select(f => f.DisplayText));
            stack.PushOrPopToFilter(stack.DisplayResults[1]);
            Assert.Equal(new[] { first, second }, stack.PeekFilter().Results.Select(b => b.Book.FilePath));

            // A closed book's LastRead stamp lists it under Recently Read, the days in date order.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // books[2] is the EPUB and books[0] the first FB2. The second FB2 and the text file
            // stay unstamped, so exactly two days are listed.
            books[2].LastRead = new System.DateTime(2026, 3, 4, 5, 6, 7);
            books[0].LastRead = new System.DateTime(2025, 12, 1, 8, 0, 0);
            stack.PushOrPopToFilter(myLibrary);
            stack.PushOrPopToFilter(stack.DisplayResults.OfType<RecentFilter>().Single());
            // Under the invariant culture the short date is MM/dd/yyyy. The 2025 day comes first
            // even though it was stamped second.
            Assert.Equal(new[] { "12/01/2025", "03/04/2026" }, stack.DisplayResults.Select(f => f.DisplayText));
            stack.PushOrPopToFilter(stack.DisplayResults[1]);
            // Index 1 is 03/04/2026, whose only book is the EPUB.
            Assert.Equal(new[] { epub }, stack.PeekFilter().Results.Select(b => b.Book.FilePath));
        }

        /// <summary>
        /// The author and genre are the same on every call; only the title varies. The title goes
        /// in unescaped, so it must hold no XML markup characters.
        /// </summary>
        private static string WriteFb2(string folder, string name, string title)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path,
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><FictionBook xmlns=\"http://www.gribuser.ru/xml/fictionbook/2.0\">"
                + "<description><title-info><genre>sf</genre><author><first-name>Anna</first-name><middle-name>Maria</middle-name>"
                + "<last-name>Berg</last-name></author><book-title>" + title + "</book-title></title-info></description>"
                + "<body><section><p>Text.</p></section></body></FictionBook>");
            return path;
        }

        /// <summary>
        /// The title "Third Tale" is fixed whatever the file name. The container points at the
        /// package file, and the package's manifest and spine are empty.
        /// </summary>
        private static string WriteEpub(string folder, string name)
        {
            string path = Path.Combine(folder, name);
            // The archive is complete on disk only once disposed, which happens before the path is
            // returned.
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                Write(zip, "mimetype", "application/epub+zip");
                Write(zip, "META-INF/container.xml",
                    "<container version=\"1.0\" xmlns=\"urn:oasis:names:tc:opendocument:xmlns:container\"><rootfiles>"
                    + "<rootfile full-path=\"OEBPS/content.opf\" media-type=\"application/oebps-package+xml\"/></rootfiles></container>");
                Write(zip, "OEBPS/content.opf",
                    "<package xmlns=\"http://www.idpf.org/2007/opf\" version=\"3.0\"><metadata xmlns:dc=\"http://purl.org/dc/elements/1.1/\">"
                    + "<dc:title>Third Tale</dc:title><dc:creator>Carl Dahl</dc:creator><dc:creator>Eva Falk</dc:creator>"
                    + "</metadata><manifest/><spine/></package>");
            }
            return path;
        }

        private static void Write(ZipArchive zip, string entryName, string content)
        {
            // In Create mode only one entry may be open at a time, so the writer must be disposed,
            // closing the entry, before the next CreateEntry.
            using (var writer = new StreamWriter(zip.CreateEntry(entryName).Open()))
            {
                writer.Write(content);
            }
        }
    }
}
