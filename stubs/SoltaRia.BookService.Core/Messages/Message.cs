// Stand-in for the book-service library's message enum: written from its callers here.
namespace SoltaRia.BookService.Core.Messages
{
    public enum Message
    {
        AddBook,
        AddFilesToLibrary,
        BookClosed,
        BookViewChanged,
        ClearBooks,
        CloseReader,
        EbookWasAdded,
        EnvironmentNewCommandLineArgs,
        ErrorBook,
        ErrorPassword,
        ErrorWrongPassword,
        ErrorZip,
        Exit,
        GoToHighlight,
        HideLoadingScreen,
        Home,
        LibraryInfoEmpty,
        LightBooks,
        OpenBook,
        PasswordChanged,
        ReloadBooks,
        RemoveHighlight,
        SaveBooks,
        ShowBookImmediately,
        ShowLoadingScreenAndWait,
        TitleChanged,
        WaitMessage
    }
}
