/*
 * Animates opening a book from the library list and publishes the request to open it. OpenBook
 * finds the list item for a view model, and OpenBookAnimation copies the book's template into
 * ItemBorder over that item. It then hides the item and moves the copy toward the middle of the
 * view at 1.4 scale while the Exit storyboard runs. When Exit completes, an OpenBook message is
 * sent through the event aggregator. Show later plays the move in reverse, back to the stored
 * location, using the item and relativeLocation fields saved during the open.
 */
using ControlzEx;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Caliburn.Micro;
using System.Windows.Media.Animation;
using MeltaDex.MeltaDexMessages;
using MeltaDex.ViewModels;

namespace MeltaDex.Views
{
    /// <summary>
    /// Interaction logic for LibraryView.xaml
    /// </summary>
    public partial class LibraryView : UserControl, IViews.ILibraryView
    {
        /// <summary>
        /// Container of the book being opened, or null when no open is in progress, in which case
        /// Show does nothing.
        /// </summary>
        private ListBoxItem item;

        /// <summary>
        /// Top-left corner of the item in this view's coordinates, used as the start of the opening
        /// move and the end of the closing one.
        /// </summary>
        private Point relativeLocation;

        private readonly Storyboard exitAnimation;

        public LibraryView()
        {
            InitializeComponent();

            exitAnimation = Resources["Exit"] as Storyboard;

            if (exitAnimation != null)
            {
                exitAnimation.Completed += async (a, b) =>
                {
                    // The item is read when Exit completes, not when it began, so the message goes
                    // to whichever book is current then.
                    var viewModel = item?.DataContext as LibraryBookViewModel;

                    if (viewModel == null)
                    {
                        return;
                    }

                    await IoC.Get<Caliburn.Micro.IEventAggregator>().PublishOnUIThreadAsync
                        (new LibraryBookViewModelMessage(
                            SoltaRia.BookService.Core.Messages.Message.OpenBook,
                            viewModel
                        ));
                };
            }

            Loaded += (s, e) =>
            {
                // Gives keyboard focus to the search box once the view is loaded.
                KeyboardNavigationEx.Focus(SearchTextBox);
            };
        }

        public void Hide()
        {
            exitAnimation.Begin(this);
        }

        public void Show()
        {
            if(item == null)
            {
                return;
            }

            DoubleAnimationUsingKeyFrames translateXAnimation = new DoubleAnimationUsingKeyFrames();
            SplineDoubleKeyFrame translateXKeyFrame = new SplineDoubleKeyFrame(
                relativeLocation.X, TimeSpan.FromMilliseconds(800));
            translateXKeyFrame.KeySpline = new KeySpline(0, 0.25, 0.25, 1);
            translateXAnimation.KeyFrames.Add(translateXKeyFrame);
            // When the return move ends, the original item reappears and the overlay copy is
            // removed and unbound.
            translateXAnimation.Completed += (o, e) =>
                {
                    item.Visibility = Visibility.Visible;
                    ItemBorder.DataContext = null;
                    ItemBorder.Children.Clear();
                };

            // Y returns to 0, the value OpenBookAnimation started it from.
            DoubleAnimation translateYAnimation = new DoubleAnimation(
                0, TimeSpan.FromMilliseconds(800));


            // Relies on the group built by OpenBookAnimation: child 0 is the ScaleTransform and
            // child 1 the TranslateTransform.
            TransformGroup transformGroup = ItemBorder.RenderTransform as TransformGroup;

            (transformGroup.Children[1] as TranslateTransform).BeginAnimation(TranslateTransform.XProperty, translateXAnimation);
            (transformGroup.Children[1] as TranslateTransform).BeginAnimation(TranslateTransform.YProperty, translateYAnimation);

            DoubleAnimation scaleAnimation = new DoubleAnimation(
                1, TimeSpan.FromMilliseconds(800));


            (transformGroup.Children[0] as ScaleTransform).BeginAnimation(ScaleTransform.ScaleXProperty, scaleAnimation);
            (transformGroup.Children[0] as ScaleTransform).BeginAnimation(ScaleTransform.ScaleYProperty, scaleAnimation);

            var showAnimation = Resources["Enter"] as Storyboard;
            showAnimation?.Begin(this);

        }

        private void OpenBookAnimation()
        {
            relativeLocation = item.TranslatePoint(new Point(0, 0), this);

            var libraryBook = item.DataContext as LibraryBookViewModel;
            // Busy items and items without a book do not open, and Show has nothing to reverse.
            if (libraryBook == null || libraryBook.IsBusy || libraryBook.Book == null)
            {
                // A rejected item is cleared so that a later Show has nothing to reverse.
                item = null;
                return;
            }

            var userControl = libraryBook.GetViewTemplate();
            ItemBorder.Children.Add(userControl);
            ItemBorder.DataContext = libraryBook;
            ItemBorder.Width = item.ActualWidth;
            ItemBorder.Height = item.ActualHeight;
            // Measures and arranges the new template at the item's size so it draws at that size
            // as soon as it appears.
            userControl.Measure(new Size(ItemBorder.Width, ItemBorder.Height));
            userControl.Arrange(new Rect(0, 0, ItemBorder.Width, ItemBorder.Height));
            userControl.UpdateLayout();

            // Scaling from the top-left corner makes the copy grow right and down from its
            // translated position.
            ItemBorder.RenderTransformOrigin = new Point(0, 0);

            // These are the offsets that center the item in this view; for a 1000 by 800 view and
            // a 200 by 300 item, centerX = 500 - 100 = 400 and centerY = 400 - 150 = 250, so Y
            // animates to -250.
            var centerX = ActualWidth / 2 - item.ActualWidth / 2;
            var centerY = ActualHeight / 2 - item.ActualHeight / 2;

            var transformGroup = new TransformGroup();

            var t = new TranslateTransform();
            t.X = relativeLocation.X;
            t.Y = 0;

            DoubleAnimationUsingKeyFrames translateXAnimation = new DoubleAnimationUsingKeyFrames();
            SplineDoubleKeyFrame translateXKeyFrame = new SplineDoubleKeyFrame(
                centerX, TimeSpan.FromMilliseconds(800));
            translateXKeyFrame.KeySpline = new KeySpline(0, 0.25, 0.25, 1);

            translateXAnimation.KeyFrames.Add(translateXKeyFrame);

            DoubleAnimation translateYAnimation = new DoubleAnimation(
                -centerY, TimeSpan.FromMilliseconds(800));

            DoubleAnimation scaleAnimation = new DoubleAnimation(
                1.4, TimeSpan.FromMilliseconds(800));

            // WPF applies the group's transforms in order, so the scale comes before the
            // translation and does not scale the offsets; Show depends on this order.
            var s = new ScaleTransform();
            transformGroup.Children.Add(s);
            transformGroup.Children.Add(t);
            ItemBorder.RenderTransform = transformGroup;

            // Hides the real item so that only the moving copy is visible.
            item.Visibility = Visibility.Hidden;
            ItemBorder.Visibility = Visibility.Visible;

            t.BeginAnimation(TranslateTransform.XProperty, translateXAnimation);
            t.BeginAnimation(TranslateTransform.YProperty, translateYAnimation);

            s.BeginAnimation(ScaleTransform.ScaleXProperty, scaleAnimation);
            s.BeginAnimation(ScaleTransform.ScaleYProperty, scaleAnimation);


            // Starts the exit storyboard. When it completes, the open-book message is published
            // for this book.
            Hide();
        }

        public void OpenBook(LibraryBookViewModel viewModel)
        {
            // Nothing happens until the list has created its item containers.
            if (Books.ItemContainerGenerator.Status != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
            {
                return;
            }
            item = Books.ItemContainerGenerator.ContainerFromItem(viewModel) as ListBoxItem;
            // If the view model has no container in the list, nothing is animated or published.
            if(item == null)
            {
                return;
            }

            OpenBookAnimation();
        }
    }
}
