// Stand-in for the book-service view library's highlight view model: written from its callers here.
using Caliburn.Micro;
using SoltaRia.BookService.Core.Models;

namespace SoltaRia.BookService.View.ViewModels
{
    public class BaseHighlightViewModel<T> : PropertyChangedBase where T : IHighlight
    {
        public BaseHighlightViewModel(T highlight)
        {
            Highlight = highlight;
        }

        public T Highlight { get; }

        public string Text => Highlight.Text;

        /// <summary>
        /// The highlights screen groups by this name.
        /// </summary>
        public string ChapterTitle => Highlight.ChapterTitle;
    }
}
