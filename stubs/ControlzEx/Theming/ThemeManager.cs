// Stand-in for ControlzEx's ThemeManager and Theme: a small working replacement written from its callers here (keeps base colour and colour scheme per target, and applies the base's brushes).
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;

namespace ControlzEx.Theming
{
    /// <summary>
    /// A base colour ("Light" or "Dark") with a colour scheme ("Blue", "Amber"...); either is null
    /// until it is set.
    /// </summary>
    public class Theme
    {
        public Theme(string baseColorScheme, string colorScheme)
        {
            BaseColorScheme = baseColorScheme;
            ColorScheme = colorScheme;
        }

        public string BaseColorScheme { get; }

        public string ColorScheme { get; }
    }

    public class ThemeManager
    {
        public static ThemeManager Current { get; } = new ThemeManager();

        /// <summary>
        /// What was set on each application or element.
        /// </summary>
        private readonly ConditionalWeakTable<object, Theme> themes = new ConditionalWeakTable<object, Theme>();

        public Theme ChangeThemeBaseColor(Application application, string baseColor)
        {
            return Change(application, application.Resources, baseColor, null);
        }

        public Theme ChangeThemeBaseColor(FrameworkElement element, string baseColor)
        {
            return Change(element, element.Resources, baseColor, null);
        }

        public Theme ChangeThemeColorScheme(Application application, string colorScheme)
        {
            return Change(application, application.Resources, null, colorScheme);
        }

        public Theme ChangeThemeColorScheme(FrameworkElement element, string colorScheme)
        {
            return Change(element, element.Resources, null, colorScheme);
        }

        /// <summary>
        /// What was set on the application, or null while nothing was.
        /// </summary>
        public Theme DetectTheme(Application application)
        {
            return themes.TryGetValue(application, out Theme theme) ? theme : null;
        }

        /// <summary>
        /// Keeps the new base or scheme with the other part as it was, and writes the base's
        /// brushes into the target's resources.
        /// </summary>
        private Theme Change(object target, ResourceDictionary resources, string baseColor, string colorScheme)
        {
            themes.TryGetValue(target, out Theme old);
            var theme = new Theme(baseColor ?? old?.BaseColorScheme, colorScheme ?? old?.ColorScheme);
            themes.Remove(target);
            themes.Add(target, theme);

            if (baseColor != null)
            {
                bool dark = baseColor == "Dark";
                resources["MahApps.Brushes.ThemeBackground"] = new SolidColorBrush(dark ? Color.FromRgb(0x25, 0x25, 0x25) : Colors.White);
                resources["MahApps.Brushes.ThemeForeground"] = new SolidColorBrush(dark ? Colors.White : Colors.Black);
            }
            return theme;
        }
    }
}
