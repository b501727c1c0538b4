// Stand-in for Caliburn.Micro's WPF ViewModelBinder: a small working replacement written from its callers here.
using System.Windows;

namespace Caliburn.Micro
{
    public static class ViewModelBinder
    {
        /// <summary>
        /// Makes the model the view's DataContext and attaches the view to the model, so that
        /// OnViewAttached runs now and OnViewLoaded when the view is loaded.
        /// </summary>
        public static void Bind(object model, DependencyObject view, object context)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = model;
            }

            // A reused view is already attached to this model.
            if (model is IViewAware viewAware && viewAware.GetView(context) != view)
            {
                viewAware.AttachView(view, context);
            }
        }
    }
}
