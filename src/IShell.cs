namespace MeltaDex
{
    /// <summary>
    /// The main screen; the container gives the ShellViewModel for it.
    /// </summary>
    public interface IShell
    {
    }
}
