// Stand-in for Caliburn.Micro's WPF Message.Attach actions: a small working replacement written from its callers here.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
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
    /// first DataContext up the tree that has it. The short form "Method(...)" listens to Click
    /// where the element has one, otherwise to MouseLeftButtonUp. Parameters: $dataContext,
    /// $eventArgs, $source, $view or a literal ('quotes' optional).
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
                string eventName = longForm.Success ? longForm.Groups[1].Value
                    : d.GetType().GetEvent("Click") != null ? "Click" : "MouseLeftButtonUp";
                Match action = ActionForm.Match(longForm.Success ? longForm.Groups[2].Value.Trim() : part);
                if (!action.Success)
                {
                    throw new FormatException("Cannot read the action '" + part + "'.");
                }

                string[] parameters = action.Groups[2].Success && action.Groups[2].Value.Trim().Length > 0
                    ? action.Groups[2].Value.Split(',').Select(p => p.Trim()).ToArray()
                    : new string[0];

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
                DependencyObject view = null;
                for (DependencyObject element = Source; element != null; element = GetParent(element))
                {
                    object dataContext = element.GetValue(FrameworkElement.DataContextProperty);
                    if (target != null)
                    {
                        if (dataContext != target)
                        {
                            break;
                        }
                        view = element;
                    }
                    else if (dataContext != null)
                    {
                        method = dataContext.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                            .FirstOrDefault(m => m.Name == Method && m.GetParameters().Length == Parameters.Length);
                        if (method != null)
                        {
                            target = dataContext;
                            view = element;
                        }
                    }
                }
                if (method == null)
                {
                    throw new InvalidOperationException("No target found for method " + Method + ".");
                }

                ParameterInfo[] parameterInfos = method.GetParameters();
                object[] values = new object[Parameters.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = Convert(GetValue(Parameters[i], e, view), parameterInfos[i].ParameterType);
                }

                object result;
                try
                {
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

            private object GetValue(string parameter, EventArgs e, DependencyObject view)
            {
                switch (parameter.ToLowerInvariant())
                {
                    case "$datacontext": return Source.GetValue(FrameworkElement.DataContextProperty);
                    case "$eventargs": return e;
                    case "$source": return Source;
                    case "$view": return view;
                    default: return parameter.Trim('\'');
                }
            }

            private static object Convert(object value, Type type)
            {
                if (value == null || type.IsInstanceOfType(value))
                {
                    return value;
                }
                if (type.IsEnum)
                {
                    return Enum.Parse(type, value.ToString());
                }
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }

            private static DependencyObject GetParent(DependencyObject element)
            {
                if (element is ContextMenu contextMenu)
                {
                    return contextMenu.PlacementTarget;
                }
                return (element is Visual || element is Visual3D ? VisualTreeHelper.GetParent(element) : null)
                    ?? LogicalTreeHelper.GetParent(element);
            }
        }
    }
}
