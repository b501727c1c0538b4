// Stand-in for Caliburn.Micro's WPF View attached properties: a small working replacement written from its callers here.
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>
    /// cal:View.Model (and cal:View.Context) on a ContentControl shows the model's view as its content.
    /// </summary>
    public static class View
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.RegisterAttached("Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelOrContextChanged));

        public static readonly DependencyProperty ContextProperty =
            DependencyProperty.RegisterAttached("Context", typeof(object), typeof(View), new PropertyMetadata(null, OnModelOrContextChanged));

        public static object GetModel(DependencyObject d) => d.GetValue(ModelProperty);

        public static void SetModel(DependencyObject d, object value) => d.SetValue(ModelProperty, value);

        public static object GetContext(DependencyObject d) => d.GetValue(ContextProperty);

        public static void SetContext(DependencyObject d, object value) => d.SetValue(ContextProperty, value);

        private static void OnModelOrContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ContentControl contentControl))
            {
                return;
            }

            object model = GetModel(d);
            if (model == null)
            {
                contentControl.Content = null;
                return;
            }

            object context = GetContext(d);
            if (context == null && System.Windows.Data.BindingOperations.IsDataBound(d, ContextProperty))
            {
                // The context binding has not delivered its value yet.
                return;
            }

            UIElement view = ViewLocator.LocateForModel(model, d, context);
            ViewModelBinder.Bind(model, view, context);
            contentControl.Content = view;
        }
    }
}
