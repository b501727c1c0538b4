/*
 * Each property reads the assembly that holds this class, kept in a static field: Title and
 * ProductName come from its attributes, the others from its name and location.
 */
using SoltaRia.BookService.Core.Interfaces;
using System.Reflection;

namespace MeltaDex
{
    /// <summary>
    /// The program's name, title, version and path, read from its assembly.
    /// </summary>
    public class ApplicationInfo : IApplicationInfo
    {
        private static readonly Assembly assembly = typeof(ApplicationInfo).Assembly;

        public string AppId => assembly.GetName().Name;

        public string StartupPath => assembly.Location;

        /// <summary>
        /// Gives null, not an empty string, when the assembly has no such attribute; ProductName
        /// behaves the same way.
        /// </summary>
        public string Title => assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title;

        public string ProductName => assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product;

        public string Version => assembly.GetName().Version.ToString();
    }
}
