using System.Windows.Controls;

namespace MeltaDex.Views
{
    /// <summary>
    /// Interaction logic for HighlightsLibraryView.xaml
    /// </summary>
    public partial class HighlightsLibraryView : UserControl
    {
        public HighlightsLibraryView()
        {
            InitializeComponent();
        }
    }
}
