/*
 * Code-behind that only builds the page from its XAML.
 */
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View.Pages
{
    public partial class OutputCSPage : UserControl
    {
        public OutputCSPage()
        {
            InitializeComponent();
        }
    }
}
