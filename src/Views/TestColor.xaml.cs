using System.Windows;
using System.Windows.Controls;

namespace MeltaDex.Views
{
    /// <summary>
    /// Interaction logic for TestColor.xaml
    /// </summary>
    public partial class TestColor : UserControl
    {
        /// <summary>
        /// The code-behind only loads the XAML and adds no logic of its own.
        /// </summary>
        public TestColor()
        {
            InitializeComponent();
        }
    }
}
