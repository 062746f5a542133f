using System.Windows.Controls;
using SoldeVik.TelroDor.Tools;

namespace SoldeVik.TelroDor.UI.View.Pages
{
    /// <summary>
    /// Interaction logic for KmlLabelByPage.xaml
    /// </summary>
    public partial class KmlLabelByPage : UserControl, ICustomControl
    {
        public KmlLabelByPage()
        {
            InitializeComponent();
        }

        public System.Windows.UIElement GetDefaultElement()
        {
            //Place where their is a starting point, return your default element
            return dontLabelOption;
        }
    }
}
