// Stand-in for Caliburn.Micro's WPF platform provider: a small working replacement written from its callers here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    /// <summary>
    /// Runs Caliburn.Micro.Core's UI work on the WPF dispatcher and its view events on
    /// FrameworkElement events.
    /// </summary>
    public class XamlPlatformProvider : IPlatformProvider
    {
        private static Dispatcher Dispatcher => Application.Current?.Dispatcher;

        private static bool OnDispatcher => Dispatcher == null || Dispatcher.CheckAccess();

        public bool InDesignMode => false;

        public bool PropertyChangeNotificationsOnUIThread => true;

        public void BeginOnUIThread(Action action)
        {
            if (Dispatcher == null)
            {
                action();
            }
            else
            {
                Dispatcher.BeginInvoke(action);
            }
        }

        public Task OnUIThreadAsync(Func<Task> action)
        {
            return OnDispatcher ? action() : Dispatcher.InvokeAsync(action).Task.Unwrap();
        }

        public void OnUIThread(Action action)
        {
            if (OnDispatcher)
            {
                action();
            }
            else
            {
                Dispatcher.Invoke(action);
            }
        }

        public object GetFirstNonGeneratedView(object view)
        {
            return view;
        }

        public void ExecuteOnFirstLoad(object view, Action<object> handler)
        {
            if (!(view is FrameworkElement element))
            {
                return;
            }

            if (element.IsLoaded)
            {
                handler(element);
                return;
            }

            RoutedEventHandler loaded = null;
            loaded = (sender, e) =>
            {
                element.Loaded -= loaded;
                handler(element);
            };
            element.Loaded += loaded;
        }

        public void ExecuteOnLayoutUpdated(object view, Action<object> handler)
        {
            if (!(view is FrameworkElement element))
            {
                return;
            }

            EventHandler updated = null;
            updated = (sender, e) =>
            {
                element.LayoutUpdated -= updated;
                handler(element);
            };
            element.LayoutUpdated += updated;
        }

        /// <summary>
        /// Closes the window that holds one of the views, through DialogResult when one is given.
        /// </summary>
        public Func<CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            return cancellationToken =>
            {
                Window window = views.OfType<DependencyObject>().Select(Window.GetWindow).FirstOrDefault(w => w != null);
                if (window != null)
                {
                    if (dialogResult != null)
                    {
                        window.DialogResult = dialogResult;
                    }
                    else
                    {
                        window.Close();
                    }
                }
                return Task.CompletedTask;
            };
        }
    }
}
