// Stand-in for MaterialDesignThemes' Theme, BaseTheme and ThemeExtensions: a small working replacement written from its callers here.
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    public enum BaseTheme
    {
        Light,
        Dark
    }

    /// <summary>
    /// The base theme and the primary and secondary colours; PaletteHelper.SetTheme applies them.
    /// A colour left null keeps the brushes it would set as they are.
    /// </summary>
    public class Theme
    {
        public BaseTheme Base { get; set; } = BaseTheme.Light;

        public Color? PrimaryColor { get; set; }

        public Color? SecondaryColor { get; set; }

        internal Theme Copy()
        {
            return (Theme)MemberwiseClone();
        }
    }

    public static class ThemeExtensions
    {
        public static void SetBaseTheme(this Theme theme, BaseTheme baseTheme)
        {
            theme.Base = baseTheme;
        }

        public static void SetPrimaryColor(this Theme theme, Color color)
        {
            theme.PrimaryColor = color;
        }

        public static void SetSecondaryColor(this Theme theme, Color color)
        {
            theme.SecondaryColor = color;
        }
    }
}
