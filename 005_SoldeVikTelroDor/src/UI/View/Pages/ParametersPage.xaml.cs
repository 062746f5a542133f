/*
 * Hosts paramsControl from its XAML and, through ICustomControl, reports that control's default
 * element as the page's own.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View.Pages
{
    /// <summary>
    /// Interaction logic for ParametersPage.xaml
    /// </summary>
    public partial class ParametersPage : UserControl, ICustomControl
    {
        public ParametersPage()
        {
            InitializeComponent();
        }

        public System.Windows.UIElement GetDefaultElement()
        {
            return paramsControl.GetDefaultElement();
        }
    }
}
