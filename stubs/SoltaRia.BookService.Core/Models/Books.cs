// Stand-in for the book-service library's book classes: an ebook and an audiobook loaded by BookHelper, written from their callers here.
using System;
using SoltaRia.BookService.Core.Helpers;
using SoltaRia.BookService.Core.Interfaces;

namespace SoltaRia.BookService.Core.Models
{
    public abstract class BaseBook : IBaseBook
    {
        public string FilePath { get; set; }

        public string Identifier { get; set; }

        public string DisplayTitle { get; set; }

        public string AllAuthors { get; set; }

        public string Creator { get; set; }

        public string Genres { get; set; } = "";

        public DateTime? LastAccess { get; set; }

        public BookData BookData { get; private set; }

        public void ReLoadBookData()
        {
            BookData = BookData.Load(Identifier);
        }

        public void SaveBookData()
        {
            BookData?.Save(Identifier);
        }

        public bool CacheCoverExists()
        {
            return CacheCoverPath != null;
        }

        public string CacheCoverPath => FileCache.GetExistingCover(FilePath);
    }

    public class EBook : BaseBook
    {
    }

    public class AudioBook : BaseBook, IAudioBook
    {
    }
}
