/*
 * Keeps the library shelf: an observable list of book entries, shown through a filtered collection
 * view, kept in step with the saved library, and changed by file picks, drops, event-aggregator
 * messages and drag removal. Loading reads the saved library in the background, builds an entry
 * for each book file that loads, then publishes the most recently read book so it opens at once.
 * New files first go in as placeholder entries without a book, then load one after another; any
 * that fail are taken out again. The view's filter merges the top filter from FilterStackViewModel
 * with the search text, and the result also lands on each entry's IsFiltered and IsVisible flags.
 * Most changes save the library through ProgramHelper.SaveLibrary, and IsNotAnyBook tracks whether
 * the shelf is empty for the view.
 */
using SoltaRia.BookService.Core;
using SoltaRia.BookService.Core.Helpers;
using SoltaRia.BookService.Core.Interfaces;
using SoltaRia.BookService.Core.Messages;
using SoltaRia.BookService.View.Helpers;
using SoltaRia.Common;
using SoltaRia.Common.Base;
using MeltaDex.MeltaDexMessages;
using MeltaDex.Filters;
using MeltaDex.Helper;
using MeltaDex.IViews;
using MeltaDex.Models;
using MeltaDex.Strings;
using Caliburn.Micro;
using GongSolutions.Wpf.DragDrop;
using GongSolutions.Wpf.DragDrop.Utilities;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace MeltaDex.ViewModels
{
    /// <summary>
    /// Screen for the library; it handles plain, book and entry messages from the aggregator and
    /// acts as both drop target and drag source for the shelf.
    /// </summary>
    public class LibraryViewModel
        : Screen,
            IHandle<Message>,
            IHandle<BookMessage>,
            IDropTarget,
            IDragSource,
            IHandle<LibraryBookViewModelMessage>
    {
        /// <summary>
        /// Wraps Books with BooksCollection_Filter attached, so every refresh runs each entry
        /// through that filter.
        /// </summary>
        public CollectionViewSource BooksCollection { get; set; }

        /// <summary>
        /// Null only if BooksCollection has been set to null.
        /// </summary>
        public ICollectionView BooksCollectionView => BooksCollection?.View;

        /// <summary>
        /// The one list behind the view, FilterStackViewModel and the duplicate checks in the
        /// InLibrary overloads.
        /// </summary>
        public ContinuousCollection<LibraryBookViewModel> Books { get; set; }

        private bool isBusy;
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                NotifyOfPropertyChange(() => IsBusy);
            }
        }

        /// <summary>
        /// Set by SetIsNotAnyBook and LoadLibraryAsync, since a Reset of Books does not update it.
        /// </summary>
        private bool isNotAnyBook;

        public bool IsNotAnyBook
        {
            get => isNotAnyBook;
            set
            {
                isNotAnyBook = value;
                NotifyOfPropertyChange(() => IsNotAnyBook);
            }
        }

        private bool isMyLibraryDrawerOpen;
        public bool IsMyLibraryDrawerOpen
        {
            get => isMyLibraryDrawerOpen;
            set
            {
                isMyLibraryDrawerOpen = value;
                NotifyOfPropertyChange(() => IsMyLibraryDrawerOpen);
            }
        }

        /// <summary>
        /// Books must exist before the view source and the filter stack that both take it.
        /// Subscribing on the UI thread makes the HandleAsync methods run there.
        /// </summary>
        public LibraryViewModel(IEventAggregator eventAggregator)
        {
            Books = new ContinuousCollection<LibraryBookViewModel>();
            BooksCollection = new CollectionViewSource { Source = Books };
            BooksCollection.Filter += BooksCollection_Filter;
            Books.CollectionChanged += Books_CollectionChanged;
            FilterStackViewModel = new FilterStackViewModel(Books);
            RemoveDropHandlerLibraryView = new RemoveDropHandlerLibraryView(this);
            Search = new DelegateCommand<object>(_ => SearchMethod());

            eventAggregator.SubscribeOnUIThread(this);
        }

        private ILibraryView libraryView;

        /// <summary>
        /// Keeps the view as ILibraryView, or null if it is some other type, for ShowInfo, ViewBook
        /// and OnActivateAsync; then loads the whole library once the view exists.
        /// </summary>
        protected override async void OnViewLoaded(object view)
        {
            libraryView = view as ILibraryView;

            base.OnViewLoaded(view);

            await LoadLibraryAsync();
        }

        /// <summary>
        /// Removals also rerun the filter stack so its results drop the removed entry.
        /// </summary>
        private void Books_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                    {
                        FilterStackViewModel.UpdateResults();
                        SetIsNotAnyBook();
                        break;
                    }
                // Clear raises Reset and leaves IsNotAnyBook unchanged, so the callers that clear
                // set it themselves.
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset: break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                default:
                    {
                        SetIsNotAnyBook();
                        break;
                    }
            }
        }

        private void SetIsNotAnyBook()
        {
            IsNotAnyBook = !Books.Any();
        }

        /// <summary>
        /// Adds an already built entry only if that same object is not in Books yet, then saves and
        /// announces it by title.
        /// </summary>
        private async void AddBook(LibraryBookViewModel viewModel)
        {
            if (!InLibrary(viewModel))
            {
                Books.Add(viewModel);

                ProgramHelper.SaveLibrary();

                await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new TextMessage(Message.EbookWasAdded, string.Format(Strings.Strings.AddedToLibraryMessage, viewModel.DisplayTitle)));
            }
        }

        /// <summary>
        /// Shows the view before the base activation, then refreshes each entry's data on a worker
        /// thread so activation does not wait on the UI thread.
        /// </summary>
        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            libraryView?.Show();

            await base.OnActivateAsync(cancellationToken);

            await Task.Run(() => { UpdateBooks(); });
        }

        private void UpdateBooks()
        {
            foreach (LibraryBookViewModel book in Books)
            {
                book.UpdateData();
            }
        }

        /// <summary>
        /// The last-read book is published only after all entries are in, and the empty flag is set
        /// here because LoadBooksAsync starts with a Clear.
        /// </summary>
        private async Task LoadLibraryAsync()
        {
            await LoadBooksAsync();

            await ShowLastBook();

            IsNotAnyBook = !Books.Any();
        }

        private async Task ShowLastBook()
        {
            // Entries never read are left out. Of reads at 10:00 and 14:30, the 14:30 book is
            // chosen, and with none read nothing is published.
            var lastRead = Books.Where(book => book.LastRead.HasValue).OrderByDescending(book => book.LastRead).FirstOrDefault();

            if (lastRead != null)
            {
                await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new BookMessage(Message.ShowBookImmediately, lastRead.Book));
            }
        }

        /// <summary>
        /// Rebuilds Books from the saved library with IsBusy set for the whole run; loading happens
        /// inside Task.Run, with each file awaited in turn.
        /// </summary>
        public async Task LoadBooksAsync()
        {
            IsBusy = true;

            // The Reset this raises does not touch IsNotAnyBook.
            Books.Clear();

            await Task.Run(async () =>
            {
                var library = ProgramHelper.LoadLibrary();

                // Oldest added first; a null Added sorts ahead of any date.
                var sortedBooks = library.Books.OrderBy(b => b.Added);

                // Loads at most LoadedBooksCount entries: with 50 saved books and a setting of 20,
                // only the 20 oldest are loaded.
                var takeBooks = sortedBooks.Take(Properties.Settings.Default.LoadedBooksCount);

                foreach (LibraryBook book in takeBooks)
                {
                    IBaseBook baseBook = null;

                    try
                    {
                        // Loaded with an empty password. If loading throws, the error is shown and
                        // that entry is skipped, so one bad file does not stop the others.
                        baseBook = await BookHelper.LoadBookFileAsync(book.FilePath, "");
                    }
                    catch (Exception ex)
                    {
                        await MessageDialogHelper.ShowMessageAsync(Strings.Strings.CantLoad, ex.Message);
                    }

                    if (baseBook != null)
                    {
                        // A book whose identifier is already on the shelf is not added twice.
                        if (!InLibrary(baseBook))
                        {
                            LibraryBookViewModel bookViewModel = new LibraryBookViewModel(baseBook, book.Files);

                            if (book.LastRead.HasValue)
                            {
                                bookViewModel.LastRead = book.LastRead.Value;
                            }
                            if (book.Added.HasValue)
                            {
                                bookViewModel.Added = book.Added.Value;
                            }

                            Books.Add(bookViewModel);
                        }
                    }

                }
            });

            IsBusy = false;
        }

        public async Task CreateAndAddBookAsync(string file)
        {
            await CreateAndAddBookAsync(new List<string>() { file });
        }

        /// <summary>
        /// Both overloads end by saving, rerunning the filter stack and refreshing the view.
        /// </summary>
        public async Task CreateAndAddBookAsync(List<string> files)
        {
            // The alphabetically first path stands for the whole set: for "b.mp3" and "a.mp3" it
            // is "a.mp3", and it is both the file loaded and the source of the duplicate key.
            string file = files.OrderBy(f => f).FirstOrDefault();

            // If any file is audio, the whole list becomes one entry holding all the files;
            // otherwise each file becomes an entry of its own.
            if (FilesHelper.GetAudioFiles(files).Any())
            {
                var md5 = Md5Utilities.CreateMD5FromString(file);

                // Compares book identifiers with the value Md5Utilities makes from the path
                // string; placeholder entries, having no book yet, never match.
                if (!InLibrary(md5))
                {
                    // The placeholder goes on the shelf before loading, so it shows while the book
                    // loads.
                    LibraryBookViewModel viewModel = new LibraryBookViewModel() { Files = files.ToList() };

                    Books.Add(viewModel);

                    await CreateBookAsync(viewModel, file);
                }
                else
                {
                    // The already-exists notice is sent only while this screen is active.
                    if (IsActive)
                    {
                        await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new TextMessage(Message.EbookWasAdded, Strings.Strings.BookAlreadyExists));
                    }
                }
            }
            else
            {
                // Keyed by path, this pairs each new placeholder with its file so they load after
                // the loop.
                Dictionary<string, LibraryBookViewModel> books = new Dictionary<string, LibraryBookViewModel>();

                foreach (string f in files.ToList())
                {
                    var md5 = Md5Utilities.CreateMD5FromString(f);

                    if (!InLibrary(md5))
                    {
                        var book = new LibraryBookViewModel() { Files = new List<string>() { f } };
                        Books.Add(book);

                        books.Add(f, book);
                    }
                    else if (IsActive)
                    {
                        await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new TextMessage(Message.EbookWasAdded, Strings.Strings.BookAlreadyExists));
                    }
                }

                // Each book loads in turn; a failed one leaves the shelf inside CreateBookAsync.
                foreach (var book in books)
                {
                    await CreateBookAsync(book.Value, book.Key);
                }
            }

            ProgramHelper.SaveLibrary();

            FilterStackViewModel.UpdateResults();

            // Entries still loading skipped the filter; now that they have their books, the
            // filter and the search apply to them too.
            BooksCollectionView.Refresh();
        }

        public LibraryBookViewModel SelectedLibraryBookViewModel { get; set; }

        /// <summary>
        /// Loads the file on a worker thread and gives the loaded book to the entry; the same entry
        /// is returned whether or not loading worked.
        /// </summary>
        public async Task<LibraryBookViewModel> CreateBookAsync(LibraryBookViewModel viewModel, string file, string password = "")
        {
            await Task.Run(async () =>
            {
                try
                {
                    var finalBook = await BookHelper.LoadBookFileAsync(file, password);
                    viewModel.SetBook(finalBook);
                    await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new TextMessage(Message.EbookWasAdded, string.Format(Strings.Strings.AddedToLibraryMessage, viewModel.DisplayTitle)));
                }
                catch (Exception ex)
                {
                    // The password case is known only by this text in the exception message. Other
                    // errors show the error dialog instead.
                    if (ex.Message.Contains("Password required or incorrect password"))
                    {
                        var loginData = await MessageDialogHelper.EnterPasswordDialogAsync();
                        if(loginData != null)
                        {
                            // Retries with the entered password; it may ask again if that fails.
                            // Returning here keeps the entry, which the retry has already kept or
                            // removed.
                            await CreateBookAsync(viewModel, file, loginData.Password);
                            return;
                        }
                    }
                    else
                    {
                        await MessageDialogHelper.ShowErrorAndBackAsync(Strings.Strings.CantOpen, ex.Message, true);
                    }

                    // Reached when the password dialog gives nothing back or after any other
                    // error, so no empty placeholder stays on the shelf.
                    Books.Remove(viewModel);
                }
            });

            return viewModel;
        }

        /// <summary>
        /// Shows the file dialog and adds the chosen file only when the user confirms; a cancel
        /// does nothing.
        /// </summary>
        public async void OpenBook()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = BookFactory.AddEbookFilter
            };

            bool? result = openFileDialog.ShowDialog();

            if (result == true)
            {
                await CreateAndAddBookAsync(openFileDialog.FileName);
            }
        }

        /// <summary>
        /// Runs on the UI thread because of SubscribeOnUIThread. AddBook and ClearAll are async
        /// void, so this method returns before their dialogs close.
        /// </summary>
        public async Task HandleAsync(Message message, CancellationToken cancellationToken)
        {
            switch (message)
            {
                case Message.AddBook:
                {
                    OpenBook();
                    break;
                }
                case Message.SaveBooks:
                {
                    ProgramHelper.SaveLibrary();
                    break;
                }
                case Message.ClearBooks:
                {
                    ClearAll();
                    break;
                }
                case Message.ReloadBooks:
                {
                    await LoadBooksAsync();
                    break;
                }
                // Each entry resets its view context before the refresh, so the view draws with
                // the new context.
                case Message.BookViewChanged:
                {
                    foreach (LibraryBookViewModel book in Books)
                    {
                        book.SetViewContext();
                    }

                    BooksCollectionView.Refresh();
                    break;
                }
                case Message.LightBooks:
                {
                    // A filter was chosen: the shelf shows the chosen books.
                    BooksCollectionView.Refresh();
                    break;
                }
                case Message.CloseReader:
                {
                    // Closes any open info panel once the reader closes.
                    BookInfoViewModel = null;
                    break;
                }
                case Message.BookClosed:
                {
                    if (SelectedLibraryBookViewModel != null)
                    {
                        // Stamps the entry chosen by the last OpenBook message; ShowLastBook then
                        // picks it on the next load.
                        SelectedLibraryBookViewModel.LastRead = DateTime.Now;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Only AddFilesToLibrary with at least one path acts; other book messages are ignored.
        /// </summary>
        public async Task HandleAsync(BookMessage message, CancellationToken cancellationToken)
        {
            if (message.Messages == Message.AddFilesToLibrary && message.FilePaths != null && message.FilePaths.Any())
            {
                await CreateAndAddBookAsync(message.FilePaths.ToList());
            }
        }

        private bool InLibrary(IBaseBook book)
        {
            return InLibrary(book.Identifier);
        }

        private bool InLibrary(string identifier)
        {
            // Entries with no book yet count as no match.
            return Books.Any(b => b.Book?.Identifier.Equals(identifier) ?? false);
        }

        /// <summary>
        /// Checks for this exact entry object, not for a book with the same identifier.
        /// </summary>
        private bool InLibrary(LibraryBookViewModel book)
        {
            return Books.Contains(book);
        }

        private ICommand removeCommand;

        /// <summary>
        /// Made on first use and reused after that.
        /// </summary>
        public ICommand RemoveCommand => removeCommand ?? (removeCommand = new DelegateCommand<object>(Remove));

        public void Remove(object libraryBookViewModel)
        {
            RemoveBook(libraryBookViewModel as LibraryBookViewModel);
        }

        private bool isDragging;
        public bool IsDragging
        {
            get => isDragging;
            set
            {
                isDragging = value;
                NotifyOfPropertyChange("IsDragging");
            }
        }

        /// <summary>
        /// Asks first. On yes, the entry is removed, the library saved and a notice sent, and the
        /// Remove action reruns the filter stack.
        /// </summary>
        public async void RemoveBook(LibraryBookViewModel viewModel)
        {
            if (viewModel != null)
            {
                string txt = $"'{viewModel.DisplayTitle}'";

                var result = await MessageDialogHelper.QuestionDialogAsync(Strings.Strings.RemovefromLibrary, txt);

                if (result == MahApps.Metro.Controls.Dialogs.MessageDialogResult.Affirmative)
                {
                    Books.Remove(viewModel);

                    ProgramHelper.SaveLibrary();

                    await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new TextMessage(Message.EbookWasAdded, string.Format(Strings.Strings.RemoveFromLibraryMessage, viewModel.DisplayTitle)));
                }
                else
                {
                    // On no, the entry shows again, undoing the hiding that StartDrag does for a
                    // dragged book.
                    viewModel.IsVisible = true;
                }

                // Raises change notice for every property of this screen.
                Refresh();
            }
        }

        /// <summary>
        /// Entries with no book or no title are not touched, so they stay accepted and keep their
        /// flags.
        /// </summary>
        private void BooksCollection_Filter(object sender, FilterEventArgs e)
        {
            if (e.Item is LibraryBookViewModel libraryBook && libraryBook.Book != null && libraryBook.DisplayTitle != null)
            {
                bool show = false;

                // The top filter of the stack rules; with none, every entry passes this step.
                var filter = FilterStackViewModel.PeekFilter();

                if (filter != null)
                {
                    // Results are rebuilt for each entry checked, before it is looked up in them.
                    filter.RefreshResults();

                    var item = filter.Results?.FirstOrDefault(b => b.Equals(libraryBook));

                    if (item != null)
                    {
                        show = true;
                    }
                }
                else
                {
                    show = true;
                }

                // A non-empty search decides on its own and overrides the filter step: with search
                // "DU", "Dune" shows even if the filter left it out, and a title not matching
                // hides unless AllAuthors matches.
                if (!string.IsNullOrEmpty(SearchText))
                {
                    if (libraryBook.DisplayTitle.ToLower().Contains(SearchText.ToLower()))
                    {
                        show = true;
                    }
                    else if (libraryBook.AllAuthors != null && libraryBook.AllAuthors.ToLower().Contains(SearchText.ToLower()))
                    {
                        show = true;
                    }
                    else
                    {
                        show = false;
                    }
                }

                // The entry's own flags follow the same result as the view.
                libraryBook.IsFiltered = libraryBook.IsVisible = show;

                e.Accepted = show;
            }
        }

        public RemoveDropHandlerLibraryView RemoveDropHandlerLibraryView { get; set; }

        private bool removeDropGridVisible;
        /// <summary>
        /// Notifies only on a real change.
        /// </summary>
        public bool RemoveDropGridVisible
        {
            get => removeDropGridVisible;
            set
            {
                if (removeDropGridVisible != value)
                {
                    removeDropGridVisible = value;
                    NotifyOfPropertyChange(() => RemoveDropGridVisible);
                }
            }
        }

        public FilterStackViewModel FilterStackViewModel { get; private set; }

        public ICommand Search { get; set; }

        private string searchText;
        /// <summary>
        /// Each change refreshes the view at once, so search applies while typing.
        /// </summary>
        public string SearchText
        {
            get => searchText;
            set
            {
                searchText = value;

                NotifyOfPropertyChange(() => SearchText);

                SearchMethod();
            }
        }

        public void SearchMethod()
        {
            BooksCollectionView.Refresh();
        }

        /// <summary>
        /// Only the first source item decides; a library entry becomes the drag data, is hidden and
        /// shows the remove drop area. Any other source is dragged as a typed list.
        /// </summary>
        public void StartDrag(IDragInfo dragInfo)
        {
            dragInfo.Data = null;

            object drag = dragInfo.SourceItems.Cast<object>().First();

            if (drag is LibraryBookViewModel libraryBook)
            {
                IsDragging = true;
                RemoveDropGridVisible = true;
                libraryBook.IsVisible = false;
                dragInfo.Data = libraryBook;
            }
            else
            {
                dragInfo.Data = TypeUtilities.CreateDynamicallyTypedList(dragInfo.SourceItems);
            }
            // With no data, no drag effects are allowed.
            dragInfo.Effects = dragInfo.Data != null ? System.Windows.DragDropEffects.Copy | System.Windows.DragDropEffects.Move : 0;
        }

        public bool CanStartDrag(IDragInfo dragInfo)
        {
            return true;
        }

        public void Dropped(IDropInfo dropInfo)
        {
        }

        public void DropHint(IDropHintInfo dropHintInfo)
        {
        }

        public void DragEnter(IDropInfo dropInfo)
        {
        }

        /// <summary>
        /// Any drag over the shelf shows as a copy and marks dragging.
        /// </summary>
        public void DragOver(IDropInfo dropInfo)
        {
            IsDragging = true;
            dropInfo.Effects = System.Windows.DragDropEffects.Copy;
        }

        public void DragLeave(IDropInfo dropInfo)
        {
        }

        public async void Drop(IDropInfo dropInfo)
        {
            //Add book to library

            List<string> files = FilesHelper.GetFilesFromDropData(dropInfo.Data);

            // A drop holding no files adds nothing.
            if (files != null && files.Any())
            {
                await CreateAndAddBookAsync(files);
            }
        }

        /// <summary>
        /// Shows the dragged entry again if the drag still counts as running, then clears both drag
        /// flags whatever the result.
        /// </summary>
        public void DragDropOperationFinished(System.Windows.DragDropEffects operationResult, IDragInfo dragInfo)
        {
            if (IsDragging)
            {
                if (dragInfo.Data is LibraryBookViewModel libraryBook)
                {
                    libraryBook.IsVisible = true;
                }
            }
            IsDragging = false;
            RemoveDropGridVisible = false;
        }

        /// <summary>
        /// Clears only the dragging flag; the drop area and the entry's visibility are left as they
        /// are.
        /// </summary>
        public void DragCancelled()
        {
            IsDragging = false;
        }

        /// <summary>
        /// Tells the drag library every drag exception is handled.
        /// </summary>
        public bool TryCatchOccurredException(Exception exception)
        {
            return true;
        }

        /// <summary>
        /// Remembers the entry, so BookClosed can stamp its LastRead, and then passes its files on
        /// in an OpenBook message.
        /// </summary>
        public async Task HandleAsync(LibraryBookViewModelMessage message, CancellationToken cancellationToken)
        {
            if (message.Message == Message.OpenBook)
            {
                SelectedLibraryBookViewModel = message.ViewModel;
                await IoC.Get<IEventAggregator>().PublishOnUIThreadAsync(new BookMessage(Message.OpenBook, SelectedLibraryBookViewModel.Files), cancellationToken);
            }
        }

        /// <summary>
        /// After the user agrees, the shelf is cleared and saved. The empty flag is set here
        /// because Clear raises Reset, which does not update it.
        /// </summary>
        public async void ClearAll()
        {
            if (await MessageDialogHelper.QuestionDialogAsync(Strings.Strings.ClearAll, Strings.Strings.RemoveAllQuestion) == MahApps.Metro.Controls.Dialogs.MessageDialogResult.Affirmative)
            {
                Books?.Clear();
                ProgramHelper.SaveLibrary();
                SetIsNotAnyBook();
            }
        }

        public SoltaRia.BookService.View.ViewModels.BookInfoViewModel BookInfoViewModel
        {
            get => bookInfoViewModel;
            set
            {
                bookInfoViewModel = value;
                NotifyOfPropertyChange(() => BookInfoViewModel);
            }
        }

        private SoltaRia.BookService.View.ViewModels.BookInfoViewModel bookInfoViewModel;

        /// <summary>
        /// The info panel opens only when the view is a UserControl. It is half the view's width
        /// and 80 less than its height, so a 1200 by 900 view gives a 600 by 820 panel.
        /// </summary>
        public async void ShowInfo(LibraryBookViewModel context)
        {
            if (context != null)
            {
                SoltaRia.BookService.View.ViewModels.BookInfoViewModel infoViewModel = new SoltaRia.BookService.View.ViewModels.BookInfoViewModel(context.Book);

                if (libraryView is UserControl userControl)
                {
                    infoViewModel.Width = userControl.ActualWidth / 2;
                    infoViewModel.Height = userControl.ActualHeight - 80;
                    infoViewModel.LastRead = context.LastRead;

                    BookInfoViewModel = infoViewModel;
                }
            }
        }

        public void CloseBookInfo()
        {
            BookInfoViewModel = null;
        }

        /// <summary>
        /// Does nothing for a null entry or when no view is loaded.
        /// </summary>
        public void ViewBook(LibraryBookViewModel context)
        {
            if (context != null)
            {
                libraryView?.OpenBook(context);
            }
        }

        /// <summary>
        /// These two set the remove drop area directly, apart from the drag handlers.
        /// </summary>
        public void ShowDropGrid()
        {
            RemoveDropGridVisible = true;
        }

        public void HideDropGrid()
        {
            RemoveDropGridVisible = false;
        }
    }
}
