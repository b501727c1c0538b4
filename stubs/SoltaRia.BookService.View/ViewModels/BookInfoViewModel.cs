// Stand-in for the book-service view library's BookInfoViewModel: the book's details for the library's info panel, written from its callers here.
using System;
using Caliburn.Micro;
using SoltaRia.BookService.Core.Extensions;
using SoltaRia.BookService.Core.Interfaces;

namespace SoltaRia.BookService.View.ViewModels
{
    public class BookInfoViewModel : PropertyChangedBase
    {
        public BookInfoViewModel(IBaseBook book)
        {
            Book = book;
        }

        public IBaseBook Book { get; }

        public string Title => Book?.DisplayTitle;

        public string Authors => Book?.AllAuthors;

        public string FilePath => Book?.FilePath;

        public string Genres => Book?.Genres;

        public string Format => Book?.FilePath.GetUpperExtensionWithoutDot();

        public string Cover => Book?.CacheCoverPath;

        private double width;
        public double Width
        {
            get => width;
            set
            {
                width = value;
                NotifyOfPropertyChange(() => Width);
            }
        }

        private double height;
        public double Height
        {
            get => height;
            set
            {
                height = value;
                NotifyOfPropertyChange(() => Height);
            }
        }

        private DateTime? lastRead;
        public DateTime? LastRead
        {
            get => lastRead;
            set
            {
                lastRead = value;
                NotifyOfPropertyChange(() => LastRead);
            }
        }
    }
}
