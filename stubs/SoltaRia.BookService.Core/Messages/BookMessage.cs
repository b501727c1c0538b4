// Stand-in for the book-service library's book message: written from its callers here.
using System.Collections.Generic;
using SoltaRia.BookService.Core.Interfaces;

namespace SoltaRia.BookService.Core.Messages
{
    public class BookMessage
    {
        public BookMessage(Message message, List<string> filePaths)
        {
            Messages = message;
            FilePaths = filePaths;
        }

        public BookMessage(Message message, IBaseBook book)
        {
            Messages = message;
            Book = book;
            FilePaths = book == null ? null : new List<string> { book.FilePath };
        }

        public Message Messages { get; }

        public List<string> FilePaths { get; }

        public IBaseBook Book { get; }

        /// <summary>
        /// The password entered for the files, when the book is opened again with it.
        /// </summary>
        public string Password { get; set; }
    }
}
