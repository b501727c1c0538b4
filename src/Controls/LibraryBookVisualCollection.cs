/*
 * Observable list of cover designs that VisualHelper loads from the BookVisuals resource.
 */
using System.Collections.ObjectModel;

namespace MeltaDex.Controls
{
    public class LibraryBookVisualCollection : ObservableCollection<LibraryBookVisual>
    {
    }
}
