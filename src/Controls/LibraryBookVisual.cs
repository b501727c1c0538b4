/*
 * Plain settable description of one cover design: its image, its text styling and the rectangle
 * the title must fit into, which VisualHelper measures against.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MeltaDex.Controls
{
    public class LibraryBookVisual
    {
        public VerticalAlignment Alignment { get; set; }

        public double FontSize { get; set; }

        public Brush Foreground { get; set; }

        public ImageSource Source { get; set; }

        public string TextFontFamily { get; set; }

        /// <summary>
        /// Box for the title text; for vertical text VisualHelper uses its height as the wrap
        /// width.
        /// </summary>
        public Rect TextLocation { get; set; }

        public Orientation TextOrientation { get; set; }

        public FontWeight FontWeight { get; set; }

        public double LineHeight { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public Thickness ProgressTextMargin { get; set; }
    }
}
