/*
 * Child window with license information whose buy button forwards to the static
 * OptionsViewModel.BuyNow.
 */
using MahApps.Metro.SimpleChildWindow;
using MeltaDex.ViewModels;
using System.Windows;

namespace MeltaDex.Views
{
    /// <summary>
    /// Interaction logic for LicenseView.xaml
    /// </summary>
    public partial class LicenseView : ChildWindow
    {
        public LicenseView()
        {
            InitializeComponent();
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            // BuyNow is static, so no view model instance is needed here.
            OptionsViewModel.BuyNow();
        }
    }
}
