using System.Windows.Controls;

namespace MeltaDex.Views.LibraryBook
{
    /// <summary>
    /// Interaction logic for CoverView.xaml
    /// </summary>
    public partial class CoverView : UserControl
    {
        /// <summary>
        /// The code-behind only loads the XAML and adds no logic of its own.
        /// </summary>
        public CoverView()
        {
            InitializeComponent();
        }
    }
}
