// Stand-in for ControlzEx's KeyboardNavigationEx: a small working replacement written from its callers here.
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace ControlzEx
{
    public static class KeyboardNavigationEx
    {
        /// <summary>
        /// Gives the element keyboard focus, once it is loaded.
        /// </summary>
        public static void Focus(UIElement element)
        {
            if (element is FrameworkElement frameworkElement && !frameworkElement.IsLoaded)
            {
                RoutedEventHandler onLoaded = null;
                onLoaded = (s, e) =>
                {
                    frameworkElement.Loaded -= onLoaded;
                    Focus(element);
                };
                frameworkElement.Loaded += onLoaded;
                return;
            }

            element.Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => Keyboard.Focus(element)));
        }
    }
}
