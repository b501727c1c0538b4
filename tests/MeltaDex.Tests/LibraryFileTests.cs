/*
 * Checks that a library saved with LibraryBooks.Serialize is read back by
 * ProgramHelper.LoadLibrary with the same books, and that LoadLibrary gives an empty library when
 * the file is broken or gone. Every step uses the one library file, so the order matters: save,
 * load, corrupt, load, delete, load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MeltaDex.Helper;
using MeltaDex.Models;
using Xunit;

namespace MeltaDex.Tests
{
    public class LibraryFileTests
    {
        [Fact]
        public void SavedLibraryIsReadBackAndABrokenOrMissingFileGivesAnEmptyLibrary()
        {
            // The library path must lie under the temporary home folder set up by TestHome, so the
            // test never writes over a real library.
            Assert.StartsWith(TestHome.Folder, ProgramHelper.LibraryFilePath);

            var added = new DateTime(2026, 1, 2, 3, 4, 5);
            var lastRead = new DateTime(2026, 2, 3, 4, 5, 6);
            var library = new LibraryBooks();
            library.Books.Add(new LibraryBook("/books/a.epub", "id-a", new List<string> { "/books/a.epub" }, added, lastRead));
            // This book has no dates, so the load must give back null for Added and LastRead
            // rather than a default date.
            library.Books.Add(new LibraryBook("/books/b/1.mp3", "id-b", new List<string> { "/books/b/1.mp3", "/books/b/2.mp3" }, null, null));

            Assert.True(library.Serialize());
            var loaded = ProgramHelper.LoadLibrary();

            Assert.Equal(2, loaded.Books.Count);
            Assert.Equal("/books/a.epub", loaded.Books[0].FilePath);
            Assert.Equal("id-a", loaded.Books[0].Identifier);
            Assert.Equal(new[] { "/books/a.epub" }, loaded.Books[0].Files);
            Assert.Equal(added, loaded.Books[0].Added);
            Assert.Equal(lastRead, loaded.Books[0].LastRead);
            Assert.Equal(new[] { "/books/b/1.mp3", "/books/b/2.mp3" }, loaded.Books[1].Files);
            Assert.Null(loaded.Books[1].Added);
            Assert.Null(loaded.Books[1].LastRead);

            // A cut-off document stands in for a damaged file.
            File.WriteAllText(ProgramHelper.LibraryFilePath, "<Library><Books>");
            Assert.Empty(ProgramHelper.LoadLibrary().Books);

            File.Delete(ProgramHelper.LibraryFilePath);
            Assert.Empty(ProgramHelper.LoadLibrary().Books);
        }
    }
}
