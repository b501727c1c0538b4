/*
 * Lets a caller show and hide the view through just two members.
 */
namespace MeltaDex.IViews
{
    public interface ILibraryBookView
    {
        void Show();

        void Hide();
    }
}
