// Stand-in for Caliburn.Micro's WPF Message.Attach actions: a small working replacement written from its callers here.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Media3D;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]
[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro.Xaml")]

// Not in namespace Caliburn.Micro: the program's files import it and name their own Message enum.
namespace Caliburn.Micro.Xaml
{
    /// <summary>
    /// cal:Message.Attach="[Event Click] = [Action Method($dataContext)]; ..." calls Method on the
    /// first DataContext up the tree that has it. Parameters: $dataContext or $eventArgs.
    /// </summary>
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        public static string GetAttach(DependencyObject d) => (string)d.GetValue(AttachProperty);

        public static void SetAttach(DependencyObject d, string value) => d.SetValue(AttachProperty, value);

        private static readonly Regex LongForm = new Regex(@"^\[\s*Event\s+(\w+)\s*\]\s*=\s*\[\s*Action\s+(.+)\]$");
        private static readonly Regex ActionForm = new Regex(@"^(\w+)\s*(?:\((.*)\))?$");

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            foreach (string part in ((string)e.NewValue ?? "").Split(';').Select(p => p.Trim()).Where(p => p.Length > 0))
            {
                Match longForm = LongForm.Match(part);
                Match action = ActionForm.Match(longForm.Groups[2].Value.Trim());
                // Any part not written as [Event X] = [Action Y] throws here; Caliburn.Micro also
                // accepts the short form Method(...), which uses the element's default event, such
                // as Click on a Button.
                if (!longForm.Success || !action.Success)
                {
                    throw new FormatException("Cannot read the action '" + part + "'.");
                }

                string[] parameters = action.Groups[2].Success && action.Groups[2].Value.Trim().Length > 0
                    ? action.Groups[2].Value.Split(',').Select(p => p.Trim()).ToArray()
                    : new string[0];

                string eventName = longForm.Groups[1].Value;
                EventInfo eventInfo = d.GetType().GetEvent(eventName)
                    ?? throw new ArgumentException(d.GetType().Name + " has no event " + eventName + ".");
                var handler = new ActionHandler { Source = d, Method = action.Groups[1].Value, Parameters = parameters };
                eventInfo.AddEventHandler(d, Delegate.CreateDelegate(eventInfo.EventHandlerType, handler, typeof(ActionHandler).GetMethod(nameof(ActionHandler.Handle))));
            }
        }

        private class ActionHandler
        {
            public DependencyObject Source;
            public string Method;
            public string[] Parameters;

            public async void Handle(object sender, EventArgs e)
            {
                // The target is the first DataContext up the tree with a public method of this name and arity.
                object target = null;
                MethodInfo method = null;
                for (DependencyObject element = Source; element != null && method == null; element = GetParent(element))
                {
                    target = element.GetValue(FrameworkElement.DataContextProperty);
                    method = target?.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(m => m.Name == Method && m.GetParameters().Length == Parameters.Length);
                }
                if (method == null)
                {
                    throw new InvalidOperationException("No target found for method " + Method + ".");
                }

                object[] values = Parameters.Select(p => GetValue(p, e)).ToArray();

                object result;
                try
                {
                    // The method is called without checking a Can-prefixed guard; Caliburn.Micro
                    // uses such a guard to disable the element.
                    result = method.Invoke(target, values);
                }
                catch (TargetInvocationException ex)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    throw;
                }

                if (result is Task task)
                {
                    await task;
                }
            }

            private object GetValue(string parameter, EventArgs e)
            {
                switch (parameter.ToLowerInvariant())
                {
                    case "$datacontext": return Source.GetValue(FrameworkElement.DataContextProperty);
                    case "$eventargs": return e;
                    // Only $dataContext and $eventArgs are read; Caliburn.Micro also accepts
                    // $source, $view and literal values.
                    default: throw new FormatException("Unknown parameter " + parameter + ".");
                }
            }

            private static DependencyObject GetParent(DependencyObject element)
            {
                return (element is Visual || element is Visual3D ? VisualTreeHelper.GetParent(element) : null)
                    ?? LogicalTreeHelper.GetParent(element);
            }
        }
    }
}
