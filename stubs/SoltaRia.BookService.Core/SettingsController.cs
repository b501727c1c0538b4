// Stand-in for the book-service library's SettingsController: a small working replacement written from its callers here.
namespace SoltaRia.BookService.Core
{
    public static class SettingsController
    {
        /// <summary>
        /// Whether the program's palette is light, as the options last applied it.
        /// </summary>
        public static bool IsLightPaletteProgram { get; set; } = true;
    }
}
