/*
 * Builds the page from its XAML and names stringBox as its default element.
 */
using System.Windows.Controls;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.View.Pages
{
    public partial class StringPage : UserControl, ICustomControl
    {
        public StringPage()
        {
            InitializeComponent();
        }

        public System.Windows.UIElement GetDefaultElement()
        {
            // The same element is returned on every call, whatever its state.
            return stringBox;
        }
    }
}
