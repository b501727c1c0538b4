// Stand-in for Caliburn.Micro's WPF BootstrapperBase: a small working replacement written from its callers here.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace Caliburn.Micro
{
    /// <summary>
    /// Starts the program: wires IoC to the container of the subclass, sets the WPF platform
    /// provider and shows the root view model in its window.
    /// </summary>
    public abstract class BootstrapperBase
    {
        public void Initialize()
        {
            PlatformProvider.Current = new XamlPlatformProvider();
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = BuildUp;

            Configure();

            if (Application.Current != null)
            {
                Application.Current.Startup += OnStartup;
                Application.Current.Exit += OnExit;
            }
        }

        protected virtual void Configure()
        {
        }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { Activator.CreateInstance(service) };
        }

        protected virtual void BuildUp(object instance)
        {
        }

        protected virtual void OnStartup(object sender, StartupEventArgs e)
        {
        }

        protected virtual void OnExit(object sender, EventArgs e)
        {
        }

        protected Task DisplayRootViewForAsync<TViewModel>()
        {
            return DisplayRootViewForAsync(typeof(TViewModel));
        }

        /// <summary>
        /// Resolves the view model, shows its view in a window (a view that is no window is put
        /// into a new one) and activates the model. Closing the window deactivates and closes it.
        /// </summary>
        protected async Task DisplayRootViewForAsync(Type viewModelType)
        {
            object model = IoC.GetInstance(viewModelType, null);
            UIElement view = ViewLocator.LocateForModel(model, null, null);
            ViewModelBinder.Bind(model, view, null);

            Window window = view as Window ?? new Window { Content = view, SizeToContent = SizeToContent.WidthAndHeight };
            window.Closed += async (sender, e) =>
            {
                if (model is IDeactivate deactivate)
                {
                    await deactivate.DeactivateAsync(true, CancellationToken.None);
                }
            };

            if (model is IActivate activate)
            {
                await activate.ActivateAsync(CancellationToken.None);
            }

            window.Show();
        }
    }
}
