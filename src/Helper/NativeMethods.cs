/*
 * Splits a command-line string into arguments using the shell's own parsing rules. Each returned
 * native wide string is copied into a managed array, and the finally block frees the native
 * buffer, whether or not the copy succeeds.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;

namespace MeltaDex.Helper
{
    [SuppressUnmanagedCodeSecurity]
    internal static class NativeMethods
    {
        [DllImport("shell32.dll", EntryPoint = "CommandLineToArgvW", CharSet = CharSet.Unicode)]
        private static extern IntPtr _CommandLineToArgvW(
            [MarshalAs(UnmanagedType.LPWStr)] string cmdLine,
            out int numArgs);

        [DllImport("kernel32.dll", EntryPoint = "LocalFree", SetLastError = true)]
        private static extern IntPtr _LocalFree(IntPtr hMem);

        public static string[] CommandLineToArgvW(string cmdLine)
        {
            IntPtr argv = IntPtr.Zero;
            try
            {
                int numArgs = 0;
                argv = _CommandLineToArgvW(cmdLine, out numArgs);
                // A zero pointer means the parse failed; it is raised as an exception, and the
                // finally block still runs.
                if (argv == IntPtr.Zero)
                {
                    throw new Win32Exception();
                }

                string[] result = new string[numArgs];
                for (var i = 0; i < numArgs; i++)
                {
                    // argv is an array of pointers, so element i sits at i times the pointer size;
                    // on 64-bit the third argument is read at offset 16.
                    IntPtr pStr = Marshal.ReadIntPtr(argv, i * Marshal.SizeOf(typeof(IntPtr)));
                    result[i] = Marshal.PtrToStringUni(pStr);
                }

                return result;
            }
            finally
            {
                _LocalFree(argv);
            }
        }
    }
}
