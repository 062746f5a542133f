using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.Configuration.Catalog.UI {
	/// <summary>
	/// Interaction logic for StartPage.xaml
	/// </summary>
	public partial class StartPage : UserControl {
		public StartPage() {
			InitializeComponent();
		}
	}
}
