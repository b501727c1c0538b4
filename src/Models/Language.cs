/*
 * Pairs a language name with a flag image looked up from application resources.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MeltaDex.Models
{
    public class Language
    {
        public Language(string name, string flag)
        {
            Name = name;
            // Flag is null when no resource has that key or the resource is not a BitmapSource.
            Flag = Application.Current.TryFindResource(flag) as BitmapSource;
        }

        public string Name { get; set; }
        public ImageSource Flag { get; set; }
    }
}
