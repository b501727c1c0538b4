using MeltaDex.Helper;
using System;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace MeltaDex
{
    /// <summary>
    /// Only the first instance for a user starts the bootstrapper. A later launch hands its whole
    /// command line to the first through a named pipe and exits; the first opens those files and
    /// comes to the front.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The mutex and pipe name, one per user, e.g. "MeltaDex-S-1-5-21-...-1001".
        /// </summary>
        private static readonly string InstanceName = "MeltaDex-" + WindowsIdentity.GetCurrent().User.Value;

        private Mutex instanceMutex;

        protected override void OnStartup(StartupEventArgs e)
        {
            instanceMutex = new Mutex(true, InstanceName, out bool createdNew);

            if (!createdNew)
            {
                SendCommandLine();
                Shutdown();
                return;
            }

            new AppBootstrapper();

            base.OnStartup(e);

            new Thread(ListenForOtherInstances) { IsBackground = true }.Start();
        }

        private static void SendCommandLine()
        {
            try
            {
                using (var client = new NamedPipeClientStream(".", InstanceName, PipeDirection.Out))
                {
                    client.Connect(10000);

                    using (var writer = new StreamWriter(client))
                    {
                        writer.WriteLine(Environment.CurrentDirectory);
                        writer.Write(Environment.CommandLine);
                    }
                }
            }
            catch (TimeoutException)
            {
                // The first instance did not answer in time; this launch ends without its files.
            }
        }

        /// <summary>
        /// Runs on a background thread for the life of the program, one connection at a time. The
        /// call is queued below the Loaded priority, so the shell's view has loaded when it runs.
        /// </summary>
        private void ListenForOtherInstances()
        {
            while (true)
            {
                using (var server = new NamedPipeServerStream(InstanceName, PipeDirection.In))
                {
                    server.WaitForConnection();

                    using (var reader = new StreamReader(server))
                    {
                        // The second launch's paths are taken from its own working folder.
                        string directory = reader.ReadLine();
                        string[] args = NativeMethods.CommandLineToArgvW(reader.ReadToEnd());
                        for (int i = 1; i < args.Length; i++)
                        {
                            args[i] = Path.Combine(directory, args[i]);
                        }

                        Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                            ((ShellViewModel)Caliburn.Micro.IoC.Get<IShell>()).OpenFilesFromOtherApp(args)));
                    }
                }
            }
        }
    }
}
