/*
 * A user control whose code-behind only loads its XAML markup through InitializeComponent and adds
 * no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;

namespace MeltaDex.Views.LibraryBook
{
    /// <summary>
    /// Interaction logic for VinylView.xaml
    /// </summary>
    public partial class VinylView : UserControl
    {
        #region Constructors
        public VinylView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
