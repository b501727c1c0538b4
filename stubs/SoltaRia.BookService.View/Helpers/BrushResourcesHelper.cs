// Stand-in for the book-service library's BrushResourcesHelper: a small working replacement written from its callers here.
using System.Windows;
using System.Windows.Media;

namespace SoltaRia.BookService.View.Helpers
{
    public static class BrushResourcesHelper
    {
        /// <summary>
        /// Puts a SolidColorBrush of the source resource's colour (a SolidColorBrush or a Color)
        /// into the application's resources under the target key. A missing source changes nothing.
        /// </summary>
        public static void SetApplicationsSolidColorBrush(string targetKey, string sourceKey)
        {
            object source = Application.Current.TryFindResource(sourceKey);
            if (source is SolidColorBrush brush)
            {
                Application.Current.Resources[targetKey] = new SolidColorBrush(brush.Color) { Opacity = brush.Opacity };
            }
            else if (source is Color color)
            {
                Application.Current.Resources[targetKey] = new SolidColorBrush(color);
            }
        }
    }
}
