using System.Windows.Controls;

namespace MeltaDex.Views
{
    /// <summary>
    /// Interaction logic for OptionsView.xaml
    /// </summary>
    public partial class OptionsView : UserControl
    {
        /// <summary>
        /// The code-behind only loads the XAML and adds no logic of its own.
        /// </summary>
        public OptionsView()
        {
            InitializeComponent();
        }
    }
}
