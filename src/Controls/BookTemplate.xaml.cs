/*
 * Code-behind for a user control that shows a book cover: it registers three dependency
 * properties, for the cover image and two shadow scale factors, that the control's XAML can bind
 * to, and its constructor only loads that XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MeltaDex.Controls
{
    /// <summary>
    /// Interaction logic for BookTemplate.xaml
    /// </summary>
    public partial class BookTemplate : UserControl
    {
        /// <summary>
        /// DependencyProperty for <see cref="ImageSource" /> property.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(nameof(ImageSource), typeof(ImageSource), typeof(BookTemplate), new PropertyMetadata(default(ImageSource)));

        /// <summary>
        /// The horizontal and vertical shadow scales default to 1.19 and 1.125 until set; as
        /// dependency properties they can come from a style, a binding or an animation.
        /// </summary>
        public static readonly DependencyProperty ShadowScaleXProperty = DependencyProperty.Register(
            name: nameof(ShadowScaleX), propertyType: typeof(double), ownerType: typeof(BookTemplate), typeMetadata: new PropertyMetadata(defaultValue: 1.19));

        public static readonly DependencyProperty ShadowScaleYProperty = DependencyProperty.Register(
            name: nameof(ShadowScaleY), propertyType: typeof(double), ownerType: typeof(BookTemplate), typeMetadata: new PropertyMetadata(defaultValue: 1.125));

        public BookTemplate()
        {
            // Loads and connects the elements declared in the XAML; it must run before any named
            // element of the control is used.
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets an <see cref="ImageSource"/> to specify the source of the cover.
        /// </summary>
        public ImageSource ImageSource
        {
            get
            {
                return (ImageSource)GetValue(ImageSourceProperty);
            }

            set
            {
                SetValue(ImageSourceProperty, value);
            }
        }

        /// <summary>
        /// The wrapper only forwards to GetValue and SetValue, so a binding that bypasses it still
        /// sees the same value.
        /// </summary>
        public double ShadowScaleX
        {
            get { return (double)GetValue(ShadowScaleXProperty); }
            set { SetValue(ShadowScaleXProperty, value); }
        }

        public double ShadowScaleY
        {
            get { return (double)GetValue(ShadowScaleYProperty); }
            set { SetValue(ShadowScaleYProperty, value); }
        }
    }
}
