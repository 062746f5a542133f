using System.CodeDom.Compiler;
using System.Windows;

namespace SoldeVik.TelroDor.Configuration.Catalog.UI {
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen : Window {

		public SplashScreen() {
			InitializeComponent();
		}
    }
}
