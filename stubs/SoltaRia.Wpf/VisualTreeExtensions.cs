// Stand-in for SoltaRia.Wpf's visual tree helper: a small working replacement written from its callers here.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace SoltaRia.Wpf.Controls
{
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Every descendant of type T in the visual tree, depth first.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T match)
                {
                    yield return match;
                }
                foreach (T descendant in child.FindVisualChildren<T>())
                {
                    yield return descendant;
                }
            }
        }
    }
}
