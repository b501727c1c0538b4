/*
 * Shows and hides a book tile by setting its visibility and running storyboards from its
 * resources, each started with a small random offset. Show also starts a third storyboard, but
 * only once the show storyboard has completed. If a key does not hold a Storyboard, that animation
 * is skipped and only the visibility changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace MeltaDex.Views
{
    /// <summary>
    /// Interaction logic for LibraryBookView.xaml
    /// </summary>
    public partial class LibraryBookView : UserControl, IViews.ILibraryBookView
    {
        /// <summary>
        /// One generator per view, reused by every Hide and Show call to pick the start offset.
        /// </summary>
        Random random;
        public LibraryBookView()
        {
            random = new Random();
            InitializeComponent();
        }
        public void Hide()
        {
            Visibility = Visibility.Hidden;
            if (Resources["HideStoryboard"] is Storyboard hide)
            {
                // Next(-3, 4) returns -3 to 3, so the offset is one of seven steps from -60 to 60
                // ms; for example, 2 gives 40 ms.
                hide.BeginTime = TimeSpan.FromMilliseconds(20 * random.Next(-3, 4));
                hide.Begin(this);
            }
        }

        public void Show()
        {
            Visibility = Visibility.Visible;

            if (Resources["ShowStoryboard"] is Storyboard show)
            {
                show.BeginTime = TimeSpan.FromMilliseconds(20 * random.Next(-3, 4));
                EventHandler completed = null;
                completed = (o, e) =>
                {
                    // The handler removes itself, so each Show starts the opacity storyboard once,
                    // and only after the show storyboard has finished.
                    show.Completed -= completed;
                    if (Resources["OpacityStoryboard"] is Storyboard opacityStoryboard)
                    {
                        opacityStoryboard.Begin();
                    }
                };
                show.Completed += completed;
                show.Begin(this);
            }
        }
    }
}
