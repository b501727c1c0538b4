/*
 * Builds a frozen rounded-rectangle clip geometry for a border from bound values: width and
 * height, then an optional CornerRadius and an optional Thickness. GetRoundRectangle turns the
 * radii, reduced by half the border thickness, into four corner boxes. It shrinks any boxes that
 * overlap, in proportion to their sizes, and traces an outline of four clockwise arcs joined by
 * straight edges. The converter works in one direction only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace MeltaDex.Converters
{
    internal class BorderClipConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Width and height must come first, as doubles; anything else yields
            // DependencyProperty.UnsetValue, so the binding falls back to its FallbackValue.
            if (values.Length > 1)
            {
                double width, height;
                object objWidth = values[0];
                if (objWidth is double)
                {
                    width = (double)objWidth;
                    object objHeight = values[1];
                    if (objHeight is double)
                    {
                        height = (double)objHeight;

                        // A size below one unit on either axis gives an empty geometry, which
                        // clips everything away.
                        if ((width < 1) || (height < 1))
                        {
                            return Geometry.Empty;
                        }

                        // Optional Arguments

                        CornerRadius cornerRadius = new CornerRadius();
                        Thickness borderThickness = new Thickness();

                        // Try to see if we have a corner radius
                        if (values.Length > 2)
                        {
                            object objCornerRadius = values[2];
                            if (objCornerRadius is CornerRadius)
                            {
                                cornerRadius = (CornerRadius)objCornerRadius;

                                // Try to see if we have a border thickness
                                if (values.Length > 3)
                                {
                                    // The thickness is read only when the third value is a
                                    // CornerRadius, so a Thickness alone in third place is
                                    // ignored.
                                    object objBorderThickness = values[3];
                                    if (objBorderThickness is Thickness)
                                    {
                                        borderThickness = (Thickness)objBorderThickness;
                                    }
                                }
                            }
                        }

                        Geometry geo = GetRoundRectangle(new Rect(0, 0, width, height), borderThickness, cornerRadius);

                        // Freezing makes the geometry read-only, so WPF can share it without
                        // change tracking and use it across threads.
                        geo.Freeze();

                        return geo;
                    }
                }
            }
            return System.Windows.DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported; a two-way binding would reach this exception.
            throw new NotImplementedException();
        }

        private static Geometry GetRoundRectangle(Rect baseRect, Thickness borderThickness, CornerRadius cornerRadius)
        {
            // Any radius below Double.Epsilon, negatives included, becomes zero; CornerRadius is a
            // struct, so only this local copy changes.
            if (cornerRadius.TopLeft < Double.Epsilon)
            {
                cornerRadius.TopLeft = 0;
            }
            if (cornerRadius.TopRight < Double.Epsilon)
            {
                cornerRadius.TopRight = 0;
            }
            if (cornerRadius.BottomLeft < Double.Epsilon)
            {
                cornerRadius.BottomLeft = 0;
            }
            if (cornerRadius.BottomRight < Double.Epsilon)
            {
                cornerRadius.BottomRight = 0;
            }

            // Half of each side's thickness is taken off the radii that touch that side, which
            // sets the size of each corner's box.
            double left = (borderThickness.Left * 0.5);
            if (left < Double.Epsilon)
            {
                left = 0;
            }

            double top = (borderThickness.Top * 0.5);
            if (top < Double.Epsilon)
            {
                top = 0;
            }
            double right = (borderThickness.Right * 0.5);
            if (right < Double.Epsilon)
            {
                right = 0;
            }
            double bottom = (borderThickness.Bottom * 0.5);
            if (bottom < Double.Epsilon)
            {
                bottom = 0;
            }

            // Example: a 100 by 50 base with every radius 10 and border 2 gives half-thicknesses
            // of 1, so rectUL is (0,0,9,9) and rectUR starts at 100-10+1=91 with width 9, ending
            // flush at the right edge.
            Rect rectUL = new Rect(baseRect.Location.X, baseRect.Location.Y, Math.Max(0, cornerRadius.TopLeft - left), Math.Max(0, cornerRadius.TopLeft - top));
            Rect rectUR = new Rect(baseRect.Location.X + baseRect.Width - cornerRadius.TopRight + right, baseRect.Location.Y, Math.Max(0, cornerRadius.TopRight - right), Math.Max(0, cornerRadius.TopRight - top));
            Rect rectDR = new Rect(baseRect.Location.X + baseRect.Width - cornerRadius.BottomRight + right, baseRect.Location.Y + baseRect.Height - cornerRadius.BottomRight + bottom, Math.Max(0, cornerRadius.BottomRight - right), Math.Max(0, cornerRadius.BottomRight - bottom));
            Rect rectDL = new Rect(baseRect.Location.X, baseRect.Location.Y + baseRect.Height - cornerRadius.BottomLeft + bottom, Math.Max(0, cornerRadius.BottomLeft - left), Math.Max(0, cornerRadius.BottomLeft - bottom));

            // If any of the rectangles overlap then we need to normalise (i.e. adjust them so that they don't overlap)
            if (rectUL.Right > rectUR.Left)
            {
                // When the top corner boxes overlap, the width is split in proportion to their
                // widths: two 80-wide boxes on a 100-wide rect become 50 and 50, and rectUR moves
                // to start at 50.
                double newLeftWidth = (rectUL.Width / (rectUL.Width + rectUR.Width)) * baseRect.Width;
                rectUL = new Rect(rectUL.Location.X, rectUL.Location.Y, newLeftWidth, rectUL.Height);
                rectUR = new Rect(baseRect.Left + newLeftWidth, rectUR.Location.Y, Math.Max(0, baseRect.Width - newLeftWidth), rectUR.Height);
            }
            if (rectUR.Bottom > rectDR.Top)
            {
                // The right, bottom and left sides repeat the same proportional split between the
                // two corners that share each side.
                double newTopHeight = (rectUR.Height / (rectUR.Height + rectDR.Height)) * baseRect.Height;
                rectUR = new Rect(rectUR.Location.X, rectUR.Location.Y, rectUR.Width, newTopHeight);
                rectDR = new Rect(rectDR.Location.X, baseRect.Top + newTopHeight, rectDR.Width, Math.Max(0, baseRect.Height - newTopHeight));
            }
            if (rectDR.Left < rectDL.Right)
            {
                double newRightWidth = (rectDL.Width / (rectDL.Width + rectDR.Width)) * baseRect.Width;
                rectDL = new Rect(rectDL.Location.X, rectDL.Location.Y, newRightWidth, rectDL.Height);
                rectDR = new Rect(baseRect.Left + newRightWidth, rectDR.Location.Y, Math.Max(0, baseRect.Width - newRightWidth), rectDR.Height);
            }

            if (rectDL.Top < rectUL.Bottom)
            {
                double newBottomHeight = (rectUL.Height / (rectUL.Height + rectDL.Height)) * baseRect.Height;
                rectUL = new Rect(rectUL.Location.X, rectUL.Location.Y, rectUL.Width, newBottomHeight);
                rectDL = new Rect(rectDL.Location.X, baseRect.Top + newBottomHeight, rectDL.Width, Math.Max(0, baseRect.Height - newBottomHeight));
            }

            // A StreamGeometry is filled through a context that must be closed before the geometry
            // is usable, which the using block does.
            var geo = new StreamGeometry();

            using (StreamGeometryContext ctx = geo.Open())
            {
                // The outline starts at the bottom-left of the top-left box and runs clockwise:
                // each ArcTo draws a corner between opposite points of its box, each LineTo draws
                // an edge, and the closed figure joins the last arc back to the start. A
                // zero-radius corner has a zero-size box whose two points coincide, which leaves a
                // square corner.
                ctx.BeginFigure(rectUL.BottomLeft, true /* is filled */, true /* is closed */);
                ctx.ArcTo(rectUL.TopRight, rectUL.Size, 0, false, SweepDirection.Clockwise, true, true);
                ctx.LineTo(rectUR.TopLeft, true, true);
                ctx.ArcTo(rectUR.BottomRight, rectUR.Size, 0, false, SweepDirection.Clockwise, true, true);
                ctx.LineTo(rectDR.TopRight, true, true);
                ctx.ArcTo(rectDR.BottomLeft, rectDR.Size, 0, false, SweepDirection.Clockwise, true, true);
                ctx.LineTo(rectDL.BottomRight, true, true);
                ctx.ArcTo(rectDL.TopLeft, rectDL.Size, 0, false, SweepDirection.Clockwise, true, true);
            }

            return geo;
        }
    }
}
