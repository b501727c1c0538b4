// Stand-in for MaterialDesignColors' Swatch and Hue: a small working replacement written from its callers here.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace MaterialDesignColors
{
    public class Hue
    {
        public Hue(string name, Color color)
        {
            Name = name;
            Color = color;
        }

        public string Name { get; }

        public Color Color { get; }

        /// <summary>
        /// Black on light colours, white on dark ones.
        /// </summary>
        internal static Color ForegroundFor(Color color)
        {
            return (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255 > 0.5 ? Colors.Black : Colors.White;
        }
    }

    /// <summary>
    /// A named palette: the hues Primary50 to Primary900, each followed by its foreground
    /// (Primary500Foreground and so on); the exemplar is Primary500.
    /// </summary>
    public class Swatch
    {
        public Swatch(string name, IEnumerable<Hue> primaryHues)
        {
            Name = name;
            PrimaryHues = primaryHues.ToArray();
            ExemplarHue = PrimaryHues.FirstOrDefault(h => h.Name == "Primary500");
        }

        public string Name { get; }

        public Hue ExemplarHue { get; }

        public IEnumerable<Hue> PrimaryHues { get; }
    }
}
