// Stand-in for Caliburn.Micro's WPF ViewLocator: a small working replacement written from its callers here.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>
    /// Finds a view model's view by name: X.ShellViewModel -> X.ShellView,
    /// X.ViewModels.YViewModel -> X.Views.YView, and with a context c -> X.Views.Y.c.
    /// </summary>
    public static class ViewLocator
    {
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            // A view that this model already has for the context and that is shown nowhere is reused.
            if (model is IViewAware viewAware && viewAware.GetView(context) is FrameworkElement cached
                && cached.Parent == null && !(cached is Window))
            {
                return cached;
            }

            string name = GetViewName(model.GetType(), context);
            Type viewType = new[] { model.GetType().Assembly }
                .Concat(AppDomain.CurrentDomain.GetAssemblies())
                .Select(assembly => assembly.GetType(name))
                .FirstOrDefault(type => type != null);
            if (viewType == null)
            {
                return new TextBlock { Text = "Cannot find view for " + name + "." };
            }

            return (UIElement)Activator.CreateInstance(viewType);
        }

        private static string GetViewName(Type modelType, object context)
        {
            string name = modelType.FullName.Replace(".ViewModels.", ".Views.");
            if (name.EndsWith("ViewModel"))
            {
                name = name.Substring(0, name.Length - "Model".Length);
            }

            if (context != null)
            {
                if (name.EndsWith("View"))
                {
                    name = name.Substring(0, name.Length - "View".Length);
                }
                name += "." + context;
            }

            return name;
        }
    }
}
