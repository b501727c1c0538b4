// Stand-in for MahApps.Metro's Flyout: a small working replacement written from its callers here (a panel shown while IsOpen).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// The header, on the accent colour, above the content, on the theme's background. While
    /// closed it is hidden, not collapsed, so its content is still laid out and loaded.
    /// </summary>
    public class Flyout : HeaderedContentControl
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool), typeof(Flyout),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((Flyout)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Hidden));

        public Flyout()
        {
            Visibility = Visibility.Hidden;
            SetResourceReference(BackgroundProperty, "MahApps.Brushes.ThemeBackground");
            SetResourceReference(ForegroundProperty, "MahApps.Brushes.ThemeForeground");

            var header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetValue(ContentPresenter.ContentSourceProperty, "Header");
            header.SetValue(MarginProperty, new Thickness(8));
            var headerBar = new FrameworkElementFactory(typeof(Border));
            headerBar.SetValue(DockPanel.DockProperty, Dock.Top);
            headerBar.SetResourceReference(Border.BackgroundProperty, "MahApps.Brushes.Accent");
            headerBar.SetResourceReference(TextElement.ForegroundProperty, "MahApps.Brushes.IdealForeground");
            headerBar.AppendChild(header);
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.AppendChild(headerBar);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.AppendChild(panel);
            Template = new ControlTemplate(typeof(Flyout)) { VisualTree = border };
        }

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }
    }
}
