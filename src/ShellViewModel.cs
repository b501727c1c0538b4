/*
 * Acts as the conductor for the main window of a book reader. It holds one active screen at a time
 * (library, OPDS catalog browser, highlights or a book view) and switches between them on menu
 * commands, command-line arguments and event-aggregator messages. Opening a book stores the screen
 * that was active in lastActiveItem, builds a view model through BookViewModelFactory and
 * activates it. Closing the reader or a book error goes back to that screen or to the library.
 * Each activation also sets the selected menu entry and which menu parts are enabled. ShellWindow
 * is set only once the view has loaded, so members that read it need OnViewLoaded to have run
 * first.
 */
using SoltaRia.BookService.Core.Interfaces;
using SoltaRia.BookService.Core.Messages;
using SoltaRia.BookService.Opds.ViewModels;
using SoltaRia.BookService.View;
using SoltaRia.BookService.View.Helpers;
using SoltaRia.BookService.View.ViewModels;
using SoltaRia.Common.Base;
using MeltaDex.Helper;
using MeltaDex.Strings;
using MeltaDex.ViewModels;
using Caliburn.Micro;
using MaterialDesignThemes.Wpf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Message = SoltaRia.BookService.Core.Messages.Message;

namespace MeltaDex
{
    /// <summary>
    /// One handler per message type is registered through the IHandle interfaces. The constructor
    /// subscribes the instance on the UI thread, so these HandleAsync methods are the entry points
    /// for most navigation requests.
    /// </summary>
    public class ShellViewModel : Conductor<IScreen>, IShell,
           IHandle<SoltaRia.BookService.Core.Messages.Message>,
            IHandle<BookMessage>, IHandle<TitleMessage>, IHandle<ErrorMessage>, IHandle<TextMessage>, IHandle<BookHighlightMessage>
    {
        /// <summary>
        /// Turns a BookMessage into the book screen for that book. It may return null, in which
        /// case nothing is activated.
        /// </summary>
        private readonly BookViewModelFactory bookViewModelFactory;
        private bool isBusy;
        private bool isMenuOpen;
        private bool isMenuEnabled;
        private bool isShellMenuItemsEnabled;
        private bool isNotActive;
        /// <summary>
        /// The screen that was active just before a book was opened. DeactivateCurrentViewAsync
        /// returns to it unless it is the library or a zip view.
        /// </summary>
        private IScreen lastActiveItem;
        private string title;
        private string searchText;
        private LibraryMenuItem selectedMenu;
        private bool isOpenOptions;
        private bool isOpenMenu;

        /// <summary>
        /// All dependencies are injected. OptionsViewModel must be assigned before SetDisplayTitle
        /// runs at the end, because the title depends on its IsTrial flag.
        /// </summary>
        public ShellViewModel(IEventAggregator eventAggregator, LibraryViewModel libraryViewModel, OptionsViewModel optionsViewModel, BookViewModelFactory bookViewModelFactory)
        {
            EventAggregator = eventAggregator;
            LibraryViewModel = libraryViewModel;
            OptionsViewModel = optionsViewModel;
            this.bookViewModelFactory = bookViewModelFactory;

            EventAggregator.SubscribeOnUIThread(this);

            // Each command ignores its parameter and forwards to a parameterless method, most of
            // which are async void.
            OpenBookCommand = new DelegateCommand<object>(_ => OpenBook());
            OpenLibraryCommand = new DelegateCommand<object>(_ => OpenLibrary());
            OpenOpdsCommand = new DelegateCommand<object>(_ => ActivateOpdsView());
            OpenAEMCommand = new DelegateCommand<object>(_ => OpenTorlafenEbooksManager());
            OpenHighlightsCommand = new DelegateCommand<object>(_ => ActivateHighlightsView());
            ReloadLibraryCommand = new DelegateCommand<object>(_ => ReloadLibrary());
            ClearAllCommand = new DelegateCommand<object>(_ => ClearAll());
            OpenMyLibraryDrawer = new DelegateCommand<object>(_ => OpenMyLibraryDrawerMethod());
            Search = new DelegateCommand<object>(_ => SearchMethod());

            // The order is the one SelectMenu relies on: library, catalog, highlights.
            MenuItems = new List<LibraryMenuItem>
            {
                new LibraryMenuItem(Strings.Strings.MyLibrary, OpenLibraryCommand),
                new LibraryMenuItem(Strings.Strings.OPDSCatalogs, OpenOpdsCommand),
                new LibraryMenuItem(Strings.Strings.Highlights, OpenHighlightsCommand)
            };

            // LastMessageQueue carries the "last book" notice with an Open action, and
            // MyMessageQueue carries plain text notices from TextMessage.
            LastMessageQueue = new SnackbarMessageQueue();
            MyMessageQueue = new SnackbarMessageQueue();

            SetDisplayTitle();
        }

        public IEventAggregator EventAggregator { get; }

        /// <summary>
        /// Verstecke oder öffne die My Library Liste
        /// </summary>
        private void OpenMyLibraryDrawerMethod()
        {
            if (LibraryViewModel != null)
            {
                LibraryViewModel.IsMyLibraryDrawerOpen = !LibraryViewModel.IsMyLibraryDrawerOpen;
            }
        }

        public ICommand OpenBookCommand { get; set; }

        public ICommand OpenLibraryCommand { get; set; }

        public ICommand OpenOpdsCommand { get; set; }

        public ICommand OpenAEMCommand { get; set; }

        public ICommand OpenHighlightsCommand { get; set; }

        public ICommand ReloadLibraryCommand { get; set; }

        public ICommand ClearAllCommand { get; set; }

        public ICommand OpenMyLibraryDrawer { get; set; }

        public ICommand Search { get; set; }

        public List<LibraryMenuItem> MenuItems { get; set; }

        public LibraryViewModel LibraryViewModel { get; }

        public OptionsViewModel OptionsViewModel { get; }

        private ShellView ShellWindow { get; set; }

        /// <summary>
        /// Stores the view for ActualWidth, ActualHeight and ActivateWindow. Because the method is
        /// async void, the license check finishes before base.OnViewLoaded, but callers do not wait
        /// for it.
        /// </summary>
        protected override async void OnViewLoaded(object view)
        {
            ShellWindow = view as ShellView;

            await OptionsViewModel.CheckLicense();

            base.OnViewLoaded(view);
        }

        /// <summary>
        /// Updates the menu state before the base class switches screens. Library and highlights
        /// enable both the menu and the shell items. Any book view disables the shell items, and a
        /// web book also disables the menu. Other screens, such as the OPDS browser, leave both
        /// flags as they were.
        /// </summary>
        public override async Task ActivateItemAsync(IScreen item, CancellationToken cancellationToken = default)
        {
            SelectMenu(item);

            if (item is LibraryViewModel || item is HighlightsLibraryViewModel)
            {
                IsMenuEnabled = true;
                IsShellMenuItemsEnabled = true;
            }

            if (item is BaseBookViewModel)
            {
                IsShellMenuItemsEnabled = false;

                if (item is WebBookViewModel)
                {
                    IsMenuEnabled = false;
                }
            }

            await base.ActivateItemAsync(item, cancellationToken);
        }

        public override Task<bool> CanCloseAsync(CancellationToken cancellationToken = default)
        {
            return base.CanCloseAsync(cancellationToken);
        }

        protected override Task ChangeActiveItemAsync(IScreen newItem, bool closePrevious, CancellationToken cancellationToken)
        {
            // The library is only deactivated, so its view, its books and their LastRead stamps
            // stay for the return.
            return base.ChangeActiveItemAsync(newItem, closePrevious && !(ActiveItem is LibraryViewModel), cancellationToken);
        }

        public override Task DeactivateItemAsync(IScreen item, bool close, CancellationToken cancellationToken = default)
        {
            return base.DeactivateItemAsync(item, close, cancellationToken);
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                NotifyOfPropertyChange(() => IsBusy);
            }
        }

        public bool IsMenuOpen
        {
            get { return isMenuOpen; }
            set
            {
                isMenuOpen = value;
                NotifyOfPropertyChange(() => IsMenuOpen);
            }
        }

        public bool IsMenuEnabled
        {
            get { return isMenuEnabled; }
            set
            {
                isMenuEnabled = value;
                NotifyOfPropertyChange(() => IsMenuEnabled);
            }
        }

        public bool IsShellMenuItemsEnabled
        {
            get { return isShellMenuItemsEnabled; }
            set
            {
                isShellMenuItemsEnabled = value;
                NotifyOfPropertyChange(() => IsShellMenuItemsEnabled);
            }
        }

        public bool IsNotActive
        {
            get { return isNotActive; }
            set
            {
                isNotActive = value;
                NotifyOfPropertyChange(() => IsNotActive);
            }
        }

        /// <summary>
        /// Handles startup arguments, where the first element is the program path, as with
        /// Environment.GetCommandLineArgs. With only that element, the library is shown instead.
        /// </summary>
        public async void Init(IList<string> args)
        {
            if (args.Any() && args.Count > 1)
            {
                // Only the first remaining argument is checked as a folder. For example,
                // ["app.exe", "a.epub", "b.pdf"] keeps both files. ["app.exe", "D:\\Books"]
                // replaces the list with every file under that folder, subfolders included, and
                // drops any later arguments.
                List<string> paths = args.Skip(1).ToList();

                string folder = paths.FirstOrDefault();

                try
                {
                    if (folder != null && Directory.Exists(folder))
                    {
                        paths = Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).ToList();
                    }
                }
                catch (Exception ex)
                {
                    // If enumerating the folder fails, the error is shown and paths stays as the
                    // raw argument list.
                    await MessageDialogHelper.ShowProgramErrorAsync(ex.Message);
                }

                // The stored library is loaded before the new paths are added, so the paths are
                // added to the existing books.
                await LibraryViewModel.LoadBooksAsync();

                await LibraryViewModel.CreateAndAddBookAsync(paths);

                // The OpenBook message is handled by HandleAsync(BookMessage). The given marshal
                // runs each handler call through Task.Factory.StartNew.
                await EventAggregator.PublishAsync(new BookMessage(Message.OpenBook, paths), action => Task.Factory.StartNew(action));
            }
            else
            {
                await ActivateLibraryView();
            }
        }

        /// <summary>
        /// Same argument handling as Init, but for a running instance. It closes the current view
        /// instead of reloading the library, and afterwards brings the window to the front, which
        /// needs ShellWindow to be set.
        /// </summary>
        public async void OpenFilesFromOtherApp(IList<string> args)
        {
            if (args.Any() && args.Count > 1)
            {
                List<string> paths = args.Skip(1).ToList();

                string folder = paths.FirstOrDefault();

                try
                {
                    if (folder != null && Directory.Exists(folder))
                    {
                        paths = Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).ToList();
                    }
                }
                catch (Exception ex)
                {
                    await MessageDialogHelper.ShowProgramErrorAsync(ex.Message);
                }

                await DeactivateCurrentViewAsync();

                await LibraryViewModel.CreateAndAddBookAsync(paths);

                await EventAggregator.PublishAsync(new BookMessage(Message.OpenBook, paths), action => Task.Factory.StartNew(action));
            }
            else
            {
                await ActivateLibraryView();
            }
            ShellWindow.ActivateWindow();
        }

        /// <summary>
        /// The menu is enabled here as well as in ActivateItemAsync, so that returning to the
        /// library re-enables it after a web book.
        /// </summary>
        public async Task ActivateLibraryView()
        {
            IsMenuEnabled = true;
            await ActivateItemAsync(LibraryViewModel);
        }

        public async void ActivateOpdsView()
        {
            // A new OPDS browser instance is requested from the IoC container on each call.
            // Whether it is shared depends on its registration.
            OpdsBrowserViewModel opds = IoC.Get<OpdsBrowserViewModel>();
            await ActivateItemAsync(opds);
        }

        private async void ActivateHighlightsView()
        {
            HighlightsLibraryViewModel highlights = IoC.Get<HighlightsLibraryViewModel>();

            await ActivateItemAsync(highlights);
        }

        /// <summary>
        /// Resets the title, closes the active screen and clears the busy flag, then picks the next
        /// screen. For example, a book opened from the OPDS browser returns to the browser. A book
        /// opened from the library, or from a zip view, returns to the library.
        /// </summary>
        private async Task DeactivateCurrentViewAsync()
        {
            SetDisplayTitle();

            await DeactivateItemAsync(ActiveItem, true);
            IsBusy = false;

            if (lastActiveItem != null && !(lastActiveItem is LibraryViewModel) && !(lastActiveItem is ZipFileViewModel))
            {
                await ActivateItemAsync(lastActiveItem);
            }
            else
            {
                await ActivateLibraryView();
            }
        }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                NotifyOfPropertyChange(() => Title);
            }
        }

        /// <summary>
        /// Builds the window title from the application title, adding a trial marker while
        /// OptionsViewModel.IsTrial is set. For an application title "App" in trial, the result is
        /// "App ***TRIAL***", or "App ***TRIAL*** - Dune" when text is "Dune". A null or empty text
        /// gives the title without a suffix.
        /// </summary>
        private void SetDisplayTitle(string text = null)
        {
            string oldText = !OptionsViewModel.IsTrial ? IoC.Get<IApplicationInfo>().Title : IoC.Get<IApplicationInfo>().Title + " ***TRIAL***";

            if (string.IsNullOrEmpty(text))
            {
                Title = oldText;
            }
            else
            {
                Title = oldText + " - " + text;
            }
        }

        private void OpenTorlafenEbooksManager()
        {
            ProgramHelper.OpenTorlafenEbooksManager();
        }

        /// <summary>
        /// These menu actions only publish a message on the UI thread. Whichever subscriber handles
        /// ClearBooks, AddBook or ReloadBooks does the actual work.
        /// </summary>
        private async void ClearAll()
        {
            await EventAggregator.PublishOnUIThreadAsync(Message.ClearBooks);
        }

        public async void OpenBook()
        {
            await EventAggregator.PublishOnUIThreadAsync(Message.AddBook);
        }

        public async void OpenLibrary()
        {
            await ActivateLibraryView();
        }

        public async void ReloadLibrary()
        {
            await EventAggregator.PublishOnUIThreadAsync(Message.ReloadBooks);
        }

        /// <summary>
        /// Reads the size of the window. It throws until OnViewLoaded has stored ShellWindow.
        /// </summary>
        public double ActualWidth
        {
            get { return ShellWindow.ActualWidth; }
        }

        public double ActualHeight
        {
            get { return ShellWindow.ActualHeight; }
        }

        /// <summary>
        /// Each change is pushed straight to the library, so filtering follows typing. SearchMethod
        /// pushes the same value again for the explicit search command.
        /// </summary>
        public string SearchText
        {
            get { return searchText; }
            set
            {
                searchText = value;
                NotifyOfPropertyChange(() => SearchText);

                if (LibraryViewModel != null)
                {
                    LibraryViewModel.SearchText = SearchText;
                }
            }
        }

        public void SearchMethod()
        {
            if (LibraryViewModel != null)
            {
                LibraryViewModel.SearchText = SearchText;
            }
        }

        public LibraryMenuItem SelectedMenu
        {
            get { return selectedMenu; }
            set
            {
                selectedMenu = value;
                NotifyOfPropertyChange(() => SelectedMenu);
            }
        }

        /// <summary>
        /// The indexes follow the order of MenuItems set in the constructor. Any screen not listed,
        /// such as a book view, clears the selection.
        /// </summary>
        private void SelectMenu(IScreen screen)
        {
            if (screen is LibraryViewModel)
            {
                SelectedMenu = MenuItems[0];
            }
            else if (screen is OpdsBrowserViewModel)
            {
                SelectedMenu = MenuItems[1];
            }
            else if (screen is HighlightsLibraryViewModel)
            {
                SelectedMenu = MenuItems[2];
            }
            else
            {
                SelectedMenu = null;
            }
        }

        public Task HandleAsync(TitleMessage message, CancellationToken cancellationToken)
        {
            SetDisplayTitle(message.Title);
            return Task.CompletedTask;
        }

        public async Task HandleAsync(Message message, CancellationToken cancellationToken)
        {
            switch (message)
            {
                case Message.TitleChanged:
                    SetDisplayTitle();
                    break;

                // Re-runs Init with the current process arguments. Init is async void, so this
                // case does not wait for it.
                case Message.EnvironmentNewCommandLineArgs:
                    Init(Environment.GetCommandLineArgs());
                    break;

                case Message.ShowLoadingScreenAndWait:
                    IsBusy = true;
                    break;

                case Message.HideLoadingScreen:
                    IsBusy = false;
                    break;

                // Both errors, and the reader closing, close the current view and fall back as
                // in DeactivateCurrentViewAsync.
                case Message.ErrorBook:
                case Message.ErrorZip:
                case Message.CloseReader:
                    await DeactivateCurrentViewAsync();
                    break;

                case Message.LibraryInfoEmpty:
                case Message.Home:
                    await ActivateLibraryView();
                    break;
            }
        }

        public async Task HandleAsync(BookMessage message, CancellationToken cancellationToken)
        {
            switch (message.Messages)
            {
                case Message.PasswordChanged:

                    break;

                // Flyouts are closed and the current screen is remembered before the book screen
                // replaces it, so that closing the reader can return there.
                case Message.OpenBook:
                    {
                        HideFlyouts();

                        lastActiveItem = ActiveItem;

                        // The creation and activation are queued on the UI thread without being
                        // awaited. IsBusy is therefore cleared before the book screen is
                        // necessarily active.
                        Execute.OnUIThread(async () =>
                        {
                            IScreen item = await bookViewModelFactory.CreateBookViewModel(message);

                            if (item != null)
                            {
                                await ActivateItemAsync(item, cancellationToken);
                            }
                        });

                        IsBusy = false;
                    }
                    break;

                // A password prompt is shown for a BookMessage carrying ErrorPassword.
                // PasswordChanged is accepted but does nothing here.
                case Message.ErrorPassword:
                    await MessageDialogHelper.EnterPasswordDialogAsync(message);
                    break;

                // ShowBookImmediately does not open the book. It offers it in a snackbar whose
                // Open action publishes OpenBook.
                case Message.ShowBookImmediately:
                    ShowLastMessage(message.Book);
                    break;
            }
        }

        /// <summary>
        /// Opens a book at a highlight. Unlike the OpenBook case, the UI-thread activation is
        /// awaited, so the book screen is already activated before HighlightMessage is published to
        /// it.
        /// </summary>
        public async Task HandleAsync(BookHighlightMessage message, CancellationToken cancellationToken)
        {
            HideFlyouts();

            lastActiveItem = ActiveItem;

            await Execute.OnUIThreadAsync(async () =>
            {
                IScreen item = await bookViewModelFactory.CreateBookViewModel(message.BookMessage);

                if (item != null)
                {
                    await ActivateItemAsync(item, cancellationToken);
                }
            });

            await EventAggregator.PublishOnUIThreadAsync(message.HighlightMessage);
        }

        /// <summary>
        /// Only these three kinds produce a dialog. ErrorBook uses ShowErrorAndBackAsync with true,
        /// ErrorWrongPassword uses a generic error title, and WaitMessage uses the title carried by
        /// the message. Other kinds are ignored.
        /// </summary>
        public async Task HandleAsync(ErrorMessage message, CancellationToken cancellationToken)
        {
            switch (message.Messages)
            {
                case Message.ErrorBook:
                    await MessageDialogHelper.ShowErrorAndBackAsync(Strings.Strings.Error, message.Error, true);
                    break;

                case Message.ErrorWrongPassword:
                    await MessageDialogHelper.ShowMessageAsync(Strings.Strings.Error, message.Error);
                    break;

                case Message.WaitMessage:
                    await MessageDialogHelper.ShowMessageAsync(message.Title, message.Error);
                    break;
            }
        }

        public Task HandleAsync(TextMessage message, CancellationToken cancellationToken)
        {
            // Only wait notices and "ebook was added" notices reach the top snackbar. Any other
            // TextMessage is dropped.
            if (message.Messages == Message.WaitMessage || message.Messages == Message.EbookWasAdded)
            {
                ShowTopMessage(message.Error);
            }

            return Task.CompletedTask;
        }

        public SnackbarMessageQueue LastMessageQueue { get; set; }

        public SnackbarMessageQueue MyMessageQueue { get; set; }

        public void ShowTopMessage(string message)
        {
            MyMessageQueue.Enqueue(message);
        }

        public void ShowLastMessage(IBaseBook book)
        {
            // The snackbar text is built from the LastBookMessage format and the book's
            // DisplayTitle. Its action keeps a reference to book so the notice can reopen it
            // later.
            LastMessageQueue.Enqueue(string.Format(Strings.Strings.LastBookMessage, book.DisplayTitle), Strings.Strings.Open, () => OpenLastBook(book), promote: true);
        }

        private void OpenLastBook(IBaseBook lastBook)
        {
            // The returned task is not awaited, so the action returns as soon as publishing
            // starts.
            EventAggregator.PublishAsync(new BookMessage(Message.OpenBook, lastBook), action => Task.Factory.StartNew(action));
        }

        public bool IsOpenOptions
        {
            get { return isOpenOptions; }
            set
            {
                isOpenOptions = value;
                NotifyOfPropertyChange(() => IsOpenOptions);
            }
        }

        public bool IsOpenMenu
        {
            get { return isOpenMenu; }
            set
            {
                isOpenMenu = value;
                NotifyOfPropertyChange(() => IsOpenMenu);
            }
        }

        /// <summary>
        /// Handles a mouse click by walking up the visual tree from the element that holds mouse
        /// capture. Clicks inside a ScrollBar or TextBox keep the flyouts open. When nothing has
        /// capture, or no such ancestor exists, both flyouts close.
        /// </summary>
        public void HideFlyouts(MouseButtonEventArgs e)
        {
            var current = Mouse.Captured as DependencyObject;
            while (current != null)
            {
                if (current is System.Windows.Controls.Primitives.ScrollBar || current is System.Windows.Controls.TextBox)
                    return;
                current = System.Windows.Media.VisualTreeHelper.GetParent(current);
            }

            HideFlyouts();
        }

        /// <summary>
        /// Clears both flyout flags. Opening a book calls this so that the menu and options panels
        /// do not stay over the new screen.
        /// </summary>
        private void HideFlyouts()
        {
            IsOpenMenu = false;
            IsOpenOptions = false;
        }
    }
}
