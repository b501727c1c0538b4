// Stand-in for MaterialDesignThemes' PaletteHelper: a small working replacement written from its callers here (the theme's brushes in the application's resources).
using System.Windows;
using System.Windows.Media;
using MaterialDesignColors;

namespace MaterialDesignThemes.Wpf
{
    public class PaletteHelper
    {
        /// <summary>
        /// The application resource that holds the theme last set.
        /// </summary>
        private const string ThemeKey = "MaterialDesignThemes.Wpf.Theme";

        /// <summary>
        /// A copy of the theme last set, or a light theme without colours.
        /// </summary>
        public Theme GetTheme()
        {
            return (Application.Current.Resources[ThemeKey] as Theme)?.Copy() ?? new Theme();
        }

        /// <summary>
        /// Writes the base theme's surface brushes and the primary and secondary hue brushes
        /// (Light, Mid, Dark and their foregrounds) into the application's resources.
        /// </summary>
        public void SetTheme(Theme theme)
        {
            ResourceDictionary resources = Application.Current.Resources;
            resources[ThemeKey] = theme.Copy();

            bool dark = theme.Base == BaseTheme.Dark;
            SetBrush(resources, "MaterialDesignPaper", dark ? "#FF303030" : "#FFFAFAFA");
            SetBrush(resources, "MaterialDesignBody", dark ? "#DDFFFFFF" : "#DD000000");
            SetBrush(resources, "MaterialDesignCardBackground", dark ? "#FF424242" : "#FFFFFFFF");
            SetBrush(resources, "MaterialDesignToolBarBackground", dark ? "#FF212121" : "#FFF5F5F5");
            SetBrush(resources, "MaterialDesignDivider", dark ? "#1FFFFFFF" : "#1F000000");
            SetBrush(resources, "MaterialDesignToolTipBackground", dark ? "#FFEEEEEE" : "#FF757575");

            if (theme.PrimaryColor is Color primary)
            {
                SetHues(resources, "PrimaryHue", primary);
            }
            if (theme.SecondaryColor is Color secondary)
            {
                SetHues(resources, "SecondaryHue", secondary);
            }
        }

        private static void SetBrush(ResourceDictionary resources, string key, string color)
        {
            resources[key] = new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
        }

        private static void SetHues(ResourceDictionary resources, string prefix, Color mid)
        {
            SetHue(resources, prefix + "Light", Mix(mid, Colors.White));
            SetHue(resources, prefix + "Mid", mid);
            SetHue(resources, prefix + "Dark", Mix(mid, Colors.Black));
        }

        private static void SetHue(ResourceDictionary resources, string name, Color color)
        {
            resources[name + "Brush"] = new SolidColorBrush(color);
            resources[name + "ForegroundBrush"] = new SolidColorBrush(Hue.ForegroundFor(color));
        }

        /// <summary>
        /// The colour moved a third of the way towards the other one.
        /// </summary>
        private static Color Mix(Color color, Color other)
        {
            return Color.FromRgb(
                (byte)(color.R + (other.R - color.R) / 3),
                (byte)(color.G + (other.G - color.G) / 3),
                (byte)(color.B + (other.B - color.B) / 3));
        }
    }
}
