/*
 * Code-behind for a user control that only loads its XAML layout and adds no members, handlers or
 * state.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Interaction logic for FieldsControlPanel.xaml
    /// </summary>
    public partial class FieldsControlPanel : UserControl
    {
        public FieldsControlPanel()
        {
            this.InitializeComponent();
        }
    }
}
