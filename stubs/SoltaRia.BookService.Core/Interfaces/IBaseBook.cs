// Stand-in for the book-service library's book interfaces: written from their callers here.
using System;
using SoltaRia.BookService.Core.Models;

namespace SoltaRia.BookService.Core.Interfaces
{
    public interface IBaseBook
    {
        string FilePath { get; }

        string Identifier { get; }

        string DisplayTitle { get; }

        string AllAuthors { get; }

        string Creator { get; }

        string Genres { get; }

        DateTime? LastAccess { get; }

        BookData BookData { get; }

        void ReLoadBookData();

        void SaveBookData();

        bool CacheCoverExists();

        string CacheCoverPath { get; }
    }

    public interface IAudioBook : IBaseBook
    {
    }
}
