using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace MeltaDex.Tests
{
    /// <summary>
    /// Points the home folder, with its Documents folder, at a fresh temporary folder before any
    /// test runs, so the library file, the licence file and the book data never touch the real
    /// home folder.
    /// </summary>
    internal static class TestHome
    {
        public static string Folder { get; private set; }

        [ModuleInitializer]
        internal static void Init()
        {
            Folder = Path.Combine(Path.GetTempPath(), "MeltaDex.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "Documents"));
            Environment.SetEnvironmentVariable("HOME", Folder);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", null);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        }
    }
}
