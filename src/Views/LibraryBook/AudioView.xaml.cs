using System.Windows.Controls;

namespace MeltaDex.Views.LibraryBook
{
    /// <summary>
    /// Interaction logic for AudioView.xaml
    /// </summary>
    public partial class AudioView : UserControl
    {
        /// <summary>
        /// The code-behind only loads the XAML and adds no logic of its own.
        /// </summary>
        public AudioView()
        {
            InitializeComponent();
        }
    }
}
