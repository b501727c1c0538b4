/*
 * Picks a cover design for a book title by drawing pseudo-random entries from the BookVisuals
 * collection and laying out the title in each until one fits. The collection is fetched from
 * application resources on first use and then cached in a static property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MeltaDex.Controls
{
    public class VisualHelper
    {
        public static LibraryBookVisual GetVisual(string title)
        {
            // Needs a BookVisuals resource of this type with at least one entry; otherwise the
            // indexing below fails.
            if (BookVisualCollection == null)
            {
                BookVisualCollection = Application.Current.TryFindResource("BookVisuals") as LibraryBookVisualCollection;
            }
            if (string.IsNullOrEmpty(title))
            {
                title = "B";
            }
            // Titles of up to 101 characters pass unchanged; longer ones are cut to their first
            // 100.
            if (title.Length > 101)
            {
                title = title.Substring(0, 100);
            }
            // The seed depends only on title length, so titles of equal length get the same
            // sequence of picks; a 10-character title seeds with 125.
            Random randomGenerator = new Random(title.Length * 12 + 5);
            int randomIndex = randomGenerator.Next(0, BookVisualCollection.Count);
            LibraryBookVisual visual = BookVisualCollection[randomIndex];
            int searchVisualCount = 0;
            // After 200 failed retries the loop stops, and the last visual drawn is returned even
            // though the title does not fit it.
            while (!CreateBookVisual(visual, title))
            {
                randomIndex = randomGenerator.Next(0, BookVisualCollection.Count);
                visual = BookVisualCollection[randomIndex];
                searchVisualCount++;
                if (searchVisualCount >= 200)
                {
                    break;
                }
            }
            return visual;
        }

        public static LibraryBookVisualCollection BookVisualCollection
        {
            get;
            set;
        }

        private static bool CreateBookVisual(LibraryBookVisual visual, string title)
        {
            // An off-screen TextBlock is measured and arranged by hand inside the visual's text
            // box, with wrapping on, to find how much space the title takes.
            TextBlock testControl = new TextBlock() { Text = title, FontSize = visual.FontSize, LineHeight=visual.LineHeight, TextAlignment = visual.TextAlignment, VerticalAlignment = visual.Alignment, TextWrapping = TextWrapping.Wrap, FontWeight = visual.FontWeight };
            RotateTransform rotateTransform;

            // test vertical
            if (visual.TextOrientation == Orientation.Vertical)
            {
                // Vertical text is laid out rotated 90 degrees and wraps at the box height; the
                // fit test then compares its height with the box width.
                rotateTransform = new RotateTransform(90);
                testControl.MaxWidth = visual.TextLocation.Height;
            }
            else
            {
                rotateTransform = new RotateTransform(0);
                testControl.MaxWidth = visual.TextLocation.Width;
            }
            testControl.HorizontalAlignment = HorizontalAlignment.Center;
            testControl.LayoutTransform = rotateTransform;
            testControl.Background = Brushes.Aqua;
            testControl.Measure(new Size(visual.TextLocation.Width, visual.TextLocation.Height));
            testControl.Arrange(new Rect(0, 0, visual.TextLocation.Width, visual.TextLocation.Height));
            testControl.UpdateLayout();
            if (visual.TextOrientation == Orientation.Vertical)
            {
                return testControl.ActualHeight <= visual.TextLocation.Width;
            }
            return (testControl.ActualWidth <= visual.TextLocation.Width) && testControl.ActualHeight <= visual.TextLocation.Height;
        }
    }
}
