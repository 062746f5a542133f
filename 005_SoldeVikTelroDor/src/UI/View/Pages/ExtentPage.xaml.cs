/*
 * Hosts extentControl from its XAML and passes that control's default element through as the
 * page's own default element.
 */
using System.Windows.Controls;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.View.Pages
{
    public partial class ExtentPage : UserControl, ICustomControl
    {
        public ExtentPage()
        {
            InitializeComponent();
        }

        public System.Windows.UIElement GetDefaultElement()
        {
            return extentControl.GetDefaultElement();
        }
    }
}
