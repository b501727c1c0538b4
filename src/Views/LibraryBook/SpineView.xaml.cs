/*
 * Fills a book spine control from a visual description: the image, the title's position, size,
 * font and rotation, the progress text margin, and optionally a vertical reflection of the image.
 * The reflection is rendered off-screen into a bitmap rather than kept as a live element. A static
 * counter shared by every instance groups overlapping show/hide animations. The static started
 * event fires when the count leaves zero, and the completed event fires when it returns to zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using MeltaDex.Controls;

namespace MeltaDex.Views.LibraryBook
{
	/// <summary>
	/// Interaction logic for SpineView.xaml
	/// </summary>
	public partial class SpineView : UserControl
	{
		#region Private Fields
		private static Int32 bookAnimationCounter = 0; //Counter to track and raise animation events for all instances of SpineView.
		#endregion
		#region Dependency Properties

		public static readonly DependencyProperty ImageOffsetProperty = DependencyProperty.Register("ImageOffset",
									typeof(Double),
									typeof(SpineView),
									new PropertyMetadata(0.0));

		public Double ImageOffset
		{
			get { return (Double)GetValue(ImageOffsetProperty); }
			set { SetValue(ImageOffsetProperty, value); }
		}
		#endregion
		#region Constructors

		public SpineView()
		{
			InitializeComponent();
		}
		#endregion

		
		public void InitializeVisual(LibraryBookVisual visual, String title, Boolean isMirror)
		{
			if (visual == null) {
				return;
			}
			
			BookImage.Source = visual.Source;
			var source = BookImage.Source as BitmapSource;
			if (source != null) {
				// Half of the amount by which the image is wider than 96: a 160-wide source gives
				// (160 - 96) / 2 = 32, and a narrower one gives a negative value.
				ImageOffset = (source.Width - 96) / 2;
			}

			TitleSite.SetValue(Canvas.LeftProperty, visual.TextLocation.Left);
			TitleSite.SetValue(Canvas.TopProperty, visual.TextLocation.Top);
			TitleSite.Width = visual.TextLocation.Width;
			TitleSite.Height = visual.TextLocation.Height;
			BookTitleText.Text = title;
			BookTitleText.FontSize = visual.FontSize;
			BookTitleText.LineHeight = visual.LineHeight;
			BookTitleText.TextAlignment = visual.TextAlignment;
			BookTitleText.VerticalAlignment = visual.Alignment;
			BookTitleText.Foreground = visual.Foreground;
			BookTitleText.FontWeight = visual.FontWeight;

			// Rotated by 90 degrees, the text runs along the box's height, so that length limits
			// its width.
			if (visual.TextOrientation == Orientation.Vertical) {
				TitleSiteRotation.Angle = 90;
				BookTitleText.MaxWidth = visual.TextLocation.Height;
			} else {
				TitleSiteRotation.Angle = 0;
				BookTitleText.MaxWidth = visual.TextLocation.Width;
			}

			ProgressTextBlock.Margin = visual.ProgressTextMargin;

			if (isMirror) {
				CreateImageMirror();
			}

		}

		private void CreateImageMirror()
		{
			var source = BookImage.Source as BitmapSource;
			if (source == null) {
				return;
			}
			var sourceMirror = new Image();
			sourceMirror.Height = source.Height;
			sourceMirror.Width = source.Width;

			// Flipping about the centre keeps the mirrored image inside its own width-by-height
			// box.
			sourceMirror.RenderTransformOrigin = new Point(0.5, 0.5);
			sourceMirror.Opacity = 0.71;

			var mask = new LinearGradientBrush();
			mask.StartPoint = new Point(0.7, 0);
			mask.EndPoint = new Point(0.7, 1);
			var stops = new GradientStopCollection();
			// In the image's own coordinates, the mask is transparent down to 0.805 and then fades
			// in to alpha 0x64 at the bottom; after the flip, that bottom edge is at the top of
			// the reflection.
			stops.Add(new GradientStop(Color.FromArgb(0x64, 0x00, 0x00, 0x00), 1));
			stops.Add(new GradientStop(Color.FromArgb(0x27, 0x00, 0x00, 0x00), 0.903));
			stops.Add(new GradientStop(Color.FromArgb(0x00, 0x00, 0x00, 0x00), 0.805));
			mask.GradientStops = stops;

			var mirrorTransforms = new TransformGroup();
			var mirrorTranslate = new TranslateTransform(0, 0);
			var mirrorScale = new ScaleTransform(1, -1);
			mirrorTransforms.Children.Add(mirrorTranslate);
			mirrorTransforms.Children.Add(mirrorScale);
			sourceMirror.RenderTransform = mirrorTransforms;
			sourceMirror.Source = source;

			sourceMirror.OpacityMask = mask;
			// The image is not in the visual tree, so it must be measured and arranged here;
			// without layout it has no size and would render nothing.
			sourceMirror.Measure(new Size(source.Width, source.Height));
			sourceMirror.Arrange(new Rect(0, 0, source.Width, source.Height));
			sourceMirror.UpdateLayout();

			// The bitmap is the source's width and height at 96 DPI, truncated to whole pixels.
			var mirror = new RenderTargetBitmap((int)source.Width, (int)source.Height, 96, 96, PixelFormats.Pbgra32);
			mirror.Render(sourceMirror);
			ImageMirror.Source = mirror;
		}

		public static event EventHandler GlobalAnimationStarted;
		public static event EventHandler GlobalAnimationCompleted;
		void ShowHide_Completed(Object sender, EventArgs e)
		{
			TryAnimationCompleted();
		}

		private void TryAnimationCompleted()
		{
			bookAnimationCounter--;
			// Only the last running animation to finish raises the completed event.
			if (bookAnimationCounter == 0) {
				RaiseGlobalAnimationCompleted();
			}
		}

		private void TryAnimationStarted()
		{
			// Raised only on the move from zero to one running animation, so overlapping starts
			// give a single started event.
			if (bookAnimationCounter == 0) {
				RaiseGlobalAnimationStarted();
			}
			bookAnimationCounter++;
		}

		private static void RaiseGlobalAnimationStarted()
		{
			if (GlobalAnimationStarted != null) {
				// Static events have no instance, so the sender is null.
				GlobalAnimationStarted(null, new EventArgs());
			}
		}

		private static void RaiseGlobalAnimationCompleted()
		{
			if (GlobalAnimationCompleted != null) {
				GlobalAnimationCompleted(null, new EventArgs());
			}
		}

	}
}
