/*
 * Builds shelf tiles from two new files, an .mp3 and a .txt, loaded through
 * BookHelper.LoadBookFileAsync. It checks that the audio file gets the AudioView tile and the text
 * file the CoverView tile, then checks DisplayLastAccess before and after LastRead is set.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using MeltaDex.ViewModels;
using SoltaRia.BookService.Core.Helpers;
using Xunit;

namespace MeltaDex.Tests
{
    public class ShelfTileTests
    {
        [Fact]
        public async Task AnAudioFileGetsTheAudioTileAndAnEbookTheCoverTile()
        {
            string folder = Path.Combine(TestHome.Folder, "tile-books");
            Directory.CreateDirectory(folder);
            string audio = Path.Combine(folder, "chapter1.mp3");
            // The file holds sixteen zero bytes, not real audio.
            File.WriteAllBytes(audio, new byte[16]);
            string text = Path.Combine(folder, "notes.txt");
            File.WriteAllText(text, "notes");

            var audioTile = new LibraryBookViewModel(await BookHelper.LoadBookFileAsync(audio, ""), new List<string> { audio });
            var bookTile = new LibraryBookViewModel(await BookHelper.LoadBookFileAsync(text, ""), new List<string> { text });

            Assert.Equal("AudioView", audioTile.ViewContext);
            Assert.Equal("CoverView", bookTile.ViewContext);

            // The tile shows when the program last closed the book, or New before that.
            Assert.Equal("New", bookTile.DisplayLastAccess);
            var lastRead = new System.DateTime(2025, 12, 1, 8, 30, 0);
            bookTile.LastRead = lastRead;
            // The expected text uses the same short date and short time formats, so the check
            // holds under any current culture.
            Assert.Equal(lastRead.ToShortDateString() + " " + lastRead.ToShortTimeString(), bookTile.DisplayLastAccess);
        }
    }
}
