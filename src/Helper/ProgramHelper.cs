/*
 * Static helpers for library storage and for launching an external program. LibraryPath resolves a
 * MeltaDex folder under the user's personal folder, creating it if needed, and the library, OPDS
 * and license paths are built inside it. SaveLibrary copies the LibraryViewModel's books from the
 * Caliburn.Micro IoC container into LibraryBook records and serializes them. LoadLibrary reads
 * library.xml back and returns an empty LibraryBooks on any failure.
 */
using SoltaRia.BookService.View.Helpers;
using MeltaDex.Models;
using MeltaDex.Strings;
using MeltaDex.ViewModels;
using Caliburn.Micro;
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

namespace MeltaDex.Helper
{
    public class ProgramHelper
    {
        public static string LICENSE_PATH;

        static ProgramHelper()
        {
            // Computed once, when the class is first used. Reading LibraryPath here creates the
            // folder as a side effect.
            LICENSE_PATH = Path.Combine(LibraryPath, "meltadex.license");
        }

        public static string LibraryPath
        {
            get
            {
                // Each read checks the folder again and creates it if needed. On failure the
                // message is shown to the user asynchronously and null is returned.
                try
                {
                    var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "MeltaDex");

                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }

                    return path;
                }
                catch (Exception ex)
                {
                    MessageDialogHelper.ShowMessageAsync(Strings.Strings.ErrorTitle, ex.Message);
                }
                return null;
            }
        }

        public static string LibraryFilePath
        {
            get
            {
                return Path.Combine(LibraryPath, "library.xml");
            }
        }

        public static string OPDSPath
        {
            get
            {
                return Path.Combine(LibraryPath, "opds.xml");
            }
        }

        public static void SaveLibrary()
        {
            try
            {
                // The view model must be resolvable from the container. Any failure in this block
                // is only written to the console, so the user is not told a save failed.
                var vm = IoC.Get<LibraryViewModel>();
                var libraryBooks = vm.Books;

                // save to file
                var books = new LibraryBooks();

                foreach (var b in libraryBooks)
                {
                    // Only the book's path, identifier, files and the Added and LastRead dates are
                    // persisted.
                    var book = new LibraryBook(b.Book.FilePath, b.Book.Identifier, b.Files, b.Added, b.LastRead);
                    books.Books.Add(book);
                }

                books.Serialize();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        public static LibraryBooks LoadLibrary()
        {
            try
            {
                var serializer = new XmlSerializer(typeof(LibraryBooks));

                using (TextReader reader = new StreamReader(LibraryFilePath))
                {
                    // A missing file, malformed XML, or a root of another type all end in the
                    // empty collection returned below.
                    if (serializer.Deserialize(reader) is LibraryBooks books)
                    {
                        return books;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }

            return new LibraryBooks();
        }

        public static void OpenTorlafenEbooksManager()
        {
            try
            {
                string sProgramPath = @"c:\Program Files (x86)\Torlafen.NetSoft\Torlafen eBooks Manager\aem.exe";
                // Starts the executable when it exists at the fixed install path; otherwise passes
                // the web address to Process.Start. Any error is shown as a program error dialog.
                string sLink = File.Exists(sProgramPath) ? sProgramPath : "http://ebooks-manager.example";
                Process.Start(sLink);
            }
            catch (Exception ex)
            {
                MessageDialogHelper.ShowProgramErrorAsync(ex.Message);
            }
        }
    }
}
