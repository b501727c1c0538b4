// Stand-in for Caliburn.Micro's WPF ViewModelBinder: a small working replacement written from its callers here.
using System.Windows;

namespace Caliburn.Micro
{
    public static class ViewModelBinder
    {
        /// <summary>
        /// Attaches the view to the model, so that OnViewAttached runs now and OnViewLoaded when
        /// the view is loaded, then makes the model the view's DataContext; views bound inside this
        /// one (View.Model on a child) so attach after it.
        /// </summary>
        public static void Bind(object model, DependencyObject view, object context)
        {
            // A reused view is already attached to this model.
            if (model is IViewAware viewAware && viewAware.GetView(context) != view)
            {
                viewAware.AttachView(view, context);
            }

            if (view is FrameworkElement element)
            {
                element.DataContext = model;
            }
        }
    }
}
