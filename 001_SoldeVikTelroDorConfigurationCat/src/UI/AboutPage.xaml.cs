/*
 * Code-behind for the About page returned by OnShowAboutPage; it only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

using SoldeVik.TelroDor.Configuration;

namespace SoldeVik.TelroDor.Configuration.Catalog.UI {
    /// <summary>
    /// Interaction logic for AboutPage.xaml
    /// </summary>
    public partial class AboutPage : UserControl {
		public AboutPage() {
			InitializeComponent();
		}
	}
}
