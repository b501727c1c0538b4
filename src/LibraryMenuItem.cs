using System.Windows.Input;

namespace MeltaDex
{
    /// <summary>
    /// An entry of the shell's menu: its title and the command that activates its screen.
    /// </summary>
    public class LibraryMenuItem
    {
        public LibraryMenuItem(string title, ICommand command)
        {
            Title = title;
            Command = command;
        }

        public string Title { get; }

        public ICommand Command { get; }
    }
}
