/*
 * Wraps one library book in a Caliburn.Micro screen so the shelf can bind to its title, authors,
 * cover, progress and last-read date. The user settings pick both the view name placed in
 * ViewContext and the detached control that GetViewTemplate builds for dragging, and audio books
 * use a different setting from other books. The parameterless constructor makes a busy
 * placeholder, and SetBook later supplies the book, clears IsBusy, refreshes every binding and
 * redraws the spine on the UI thread. IsVisible both notifies and calls Show or Hide on the
 * attached view.
 */
using SoltaRia.BookService.Core.Helpers;
using SoltaRia.BookService.Core.Interfaces;
using MeltaDex.Controls;
using MeltaDex.IViews;
using MeltaDex.Views.LibraryBook;
using Caliburn.Micro;
using Screen = Caliburn.Micro.Screen;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MeltaDex.Properties;

namespace MeltaDex.ViewModels
{
    public class LibraryBookViewModel : Screen
    {
        public IBaseBook Book { get; set; }

        public string DisplayTitle => Book?.DisplayTitle;

        public string AllAuthors => Book?.AllAuthors;

        public string Creator => Book?.Creator;

        /// <summary>
        /// Shows the short date and short time joined by a space, or "New" when the book has no
        /// LastRead value.
        /// </summary>
        public string DisplayLastAccess => LastRead.HasValue ? LastRead.Value.ToShortDateString() + " " + LastRead.Value.ToShortTimeString() : "New";

        public DateTime? LastRead { get; set; }

        public DateTime? Added { get; set; }

        /// <summary>
        /// The title is shown only when FileCache finds no cover for the book's file path, and the
        /// cache is queried again on every read of Cover.
        /// </summary>
        public bool IsTitleVisible => string.IsNullOrEmpty(Cover);

        public string Cover => FileCache.GetExistingCover(Book?.FilePath);

        public int? Progress => Book?.BookData?.Progress;

        /// <summary>
        /// A null or zero Progress counts as no progress, so 0 gives false and 35 gives true.
        /// </summary>
        public bool HasProgress => Progress != null && Progress > 0;

        public double FromAnimation { get; set; }

        /// <summary>
        /// Resolved through GetView on each access, it is null when no view is attached or the view
        /// does not implement ILibraryBookView, so every caller null-checks it.
        /// </summary>
        private ILibraryBookView View => GetView() as ILibraryBookView;

        private bool isBusy;
        public bool IsBusy
        {
            get
            {
                return isBusy;
            }
            set
            {
                isBusy = value;
                NotifyOfPropertyChange("IsBusy");
            }
        }

        private bool isVisible;

        /// <summary>
        /// Besides notifying, the setter shows or hides the view directly, and before a view is
        /// attached it only stores the flag.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                isVisible = value;
                NotifyOfPropertyChange("IsVisible");

                if (value)
                {
                    View?.Show();
                }
                else
                {
                    View?.Hide();
                }
            }
        }

        private string viewContext;

        public string ViewContext
        {
            get
            {
                return viewContext;
            }
            set
            {
                viewContext = value;
                NotifyOfPropertyChange("ViewContext");
            }
        }

        private bool isFiltered;

        public bool IsFiltered
        {
            get
            {
                return isFiltered;
            }
            set
            {
                isFiltered = value;
                NotifyOfPropertyChange("IsFiltered");
            }
        }

        /// <summary>
        /// The files list is kept as the same reference the caller passed in.
        /// </summary>
        public LibraryBookViewModel(IBaseBook book, List<string> files)
        {
            Book = book;
            Files = files;

            SetViewContext();
        }

        /// <summary>
        /// The placeholder sets the isVisible field directly, so no notification fires and no Show
        /// call is made, then marks itself busy until SetBook is called.
        /// </summary>
        public LibraryBookViewModel()
        {
            SetViewContext();
            isVisible = true;
            IsBusy = true;
            if (Added == null)
            {
                Added = DateTime.Now;
            }
        }

        protected override async Task OnActivateAsync(System.Threading.CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);
        }

        /// <summary>
        /// Only Progress and HasProgress are re-notified after the reload, so other bound values
        /// keep their current display.
        /// </summary>
        public void UpdateData()
        {
            Book?.ReLoadBookData();

            NotifyOfPropertyChange(nameof(Progress));
            NotifyOfPropertyChange(nameof(HasProgress));
        }

        /// <summary>
        /// Every read builds a new control through GetViewTemplate.
        /// </summary>
        public UserControl DragContent => GetViewTemplate();

        public List<string> Files { get; set; }

        /// <summary>
        /// A spine view has to be given its title visual and mirror setting before it is shown, and
        /// setting IsVisible afterwards calls Show on the view.
        /// </summary>
        protected override void OnViewLoaded(object view)
        {
            if (view is SpineView spineView)
            {
                spineView.InitializeVisual(VisualHelper.GetVisual(DisplayTitle), DisplayTitle, MirrorVisibility);
            }

            IsVisible = true;

            base.OnViewLoaded(view);
        }

        private SpineView spineView;
        /// <summary>
        /// Keeps the spine view so SetBook can redraw it later, and this stays null when a
        /// different view type is attached.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            spineView = view as SpineView;
            base.OnViewAttached(view, context);
        }

        /// <summary>
        /// Refresh re-notifies every bound property for the new book. The UI-thread step redraws
        /// the spine, recomputes ViewContext because the book may now be an audio book, and sets
        /// FromAnimation without raising a notification.
        /// </summary>
        public void SetBook(IBaseBook book)
        {
            Book = book;
            IsBusy = false;

            this.Refresh();
            Execute.OnUIThread(() =>
            {
                if (spineView != null)
                {
                    spineView.InitializeVisual(VisualHelper.GetVisual(DisplayTitle), DisplayTitle, MirrorVisibility);
                }
                SetViewContext();
                FromAnimation = 1;
            });
        }

        public bool MirrorVisibility => Settings.Default.IsMirrorVisible;

        /// <summary>
        /// A settings value other than 0 or 1 leaves ViewContext unchanged, and MirrorVisibility is
        /// re-notified because the setting behind it may have changed.
        /// </summary>
        public void SetViewContext()
        {
            if (Book is IAudioBook)
            {
                switch (Settings.Default.AudioView)
                {
                    case 0: ViewContext = nameof(AudioView); break;
                    case 1: ViewContext = nameof(VinylView); break;
                }
            }
            else
            {
                switch (Settings.Default.BookView)
                {
                    case 0: ViewContext = nameof(CoverView); break;
                    case 1: ViewContext = nameof(SpineView); break;
                }
            }

            NotifyOfPropertyChange(() => MirrorVisibility);
        }

        /// <summary>
        /// The drag copy never shows a mirror: the rectangle is collapsed, or false is passed for a
        /// spine. The control binds back to this view model, and null is returned when the setting
        /// is neither 0 nor 1.
        /// </summary>
        public UserControl GetViewTemplate()
        {
            UserControl userControl = null;
            if (Book is IAudioBook)
            {
                switch (Settings.Default.AudioView)
                {
                    case 0:
                        userControl = new AudioView()
                        {
                            MirrorRectangle = { Visibility = Visibility.Collapsed }
                        };
                        break;

                    case 1:
                        userControl = new VinylView()
                        {
                            MirrorRectangle = { Visibility = Visibility.Collapsed }
                        };
                        break;
                }
            }
            else
            {
                switch (Settings.Default.BookView)
                {
                    case 0:
                        userControl = new CoverView()
                        {
                            MirrorRectangle = { Visibility = Visibility.Collapsed }
                        };
                        break;

                    case 1:
                        var sView = new SpineView();
                        sView.InitializeVisual(VisualHelper.GetVisual(DisplayTitle), DisplayTitle, false);
                        userControl = sView;
                        break;
                }
            }

            if (userControl != null)
            {
                userControl.DataContext = this;
                return userControl;
            }

            return null;
        }
    }
}
