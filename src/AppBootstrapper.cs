using Caliburn.Micro;
using MahApps.Metro.Controls.Dialogs;
using MeltaDex.Controllers;
using MeltaDex.Helper;
using MeltaDex.ViewModels;
using SoltaRia.BookService.Core.Helpers;
using SoltaRia.BookService.Core.Interfaces;
using SoltaRia.BookService.Core.Models;
using SoltaRia.BookService.Opds.ViewModels;
using SoltaRia.BookService.View;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace MeltaDex
{
    /// <summary>
    /// Fills the container, shows the shell with the command line's books and, on exit, stores the
    /// library and the settings.
    /// </summary>
    public class AppBootstrapper : BootstrapperBase
    {
        private SimpleContainer container;

        public AppBootstrapper()
        {
            Initialize();
        }

        protected override void Configure()
        {
            BookData.Folder = Path.Combine(ProgramHelper.LibraryPath, "BookData");
            FileCache.Folder = Path.Combine(ProgramHelper.LibraryPath, "Covers");

            container = new SimpleContainer();

            container.Singleton<IEventAggregator, EventAggregator>();
            container.Singleton<IDialogCoordinator, DialogCoordinator>();
            container.Singleton<IApplicationInfo, ApplicationInfo>();
            container.Singleton<IUserSettings, UserSettings>();

            // ProgramHelper and OptionsViewModel's statics fetch these from the container, so each
            // must be the one instance that the shell holds.
            container.Singleton<IShell, ShellViewModel>();
            container.Singleton<LibraryViewModel>();
            container.Singleton<OptionsViewModel>();
            container.Singleton<HighlightsLibraryViewModel>();

            container.PerRequest<OpdsBrowserViewModel>();
            container.PerRequest<BookViewModelFactory>();
        }

        protected override object GetInstance(Type service, string key)
        {
            return container.GetInstance(service, key);
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            return container.GetAllInstances(service);
        }

        protected override void BuildUp(object instance)
        {
            container.BuildUp(instance);
        }

        protected override async void OnStartup(object sender, StartupEventArgs e)
        {
            await DisplayRootViewForAsync<IShell>();

            ((ShellViewModel)container.GetInstance<IShell>()).Init(Environment.GetCommandLineArgs());
        }

        /// <summary>
        /// SaveBooks makes the library write library.xml, so the LastRead stamps of this session
        /// are kept. Its handler is queued on the dispatcher, which is run until it is done; the
        /// settings are written after it.
        /// </summary>
        protected override void OnExit(object sender, EventArgs e)
        {
            container.GetInstance<IEventAggregator>().PublishOnCurrentThreadAsync(SoltaRia.BookService.Core.Messages.Message.SaveBooks);
            Application.Current.Dispatcher.Invoke(() => { }, System.Windows.Threading.DispatcherPriority.ContextIdle);

            Properties.Settings.Default.Save();
        }
    }
}
