/*
 * Code-behind for a user control that only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.View.Dialog;

public partial class DSMActionsControl : UserControl
{
    public DSMActionsControl()
    {
        InitializeComponent();
    }
}
