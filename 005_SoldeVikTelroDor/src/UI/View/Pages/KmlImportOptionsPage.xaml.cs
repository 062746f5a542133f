using System.Windows.Controls;
using SoldeVik.TelroDor.Tools;

namespace SoldeVik.TelroDor.UI.View.Pages
{
	/// <summary>
	/// Interaction logic for KmlImportOptionsPage.xaml
	/// </summary>
	public partial class KmlImportOptionsPage : UserControl, ICustomControl
	{
		public KmlImportOptionsPage()
		{
			InitializeComponent();
		}
		
		public System.Windows.UIElement GetDefaultElement()
		{
			//Place where their is a starting point, return your default element
			return keepZCheckBox;
		}
	}
}
