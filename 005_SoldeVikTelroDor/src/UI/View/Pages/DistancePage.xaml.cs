/*
 * Hosts distanceControl from its XAML and passes that control's default element through as the
 * page's own default element.
 */
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.View.Pages
{
    public partial class DistancePage : UserControl, ICustomControl
    {
        public DistancePage()
        {
            InitializeComponent();
        }

        public UIElement GetDefaultElement()
        {
            return distanceControl.GetDefaultElement();
        }
    }
}
