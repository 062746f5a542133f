/*
 * Code-behind for a XAML user control whose GetDefaultElement always returns the Part_List
 * element.
 */
using ArcGIS.Desktop.Framework.Contracts;
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Logique d'interaction pour EnumSimpleControl.xaml
    /// </summary>
    public partial class EnumSimpleControl : UserControl, ICustomControl
    {
        public EnumSimpleControl()
        {
            InitializeComponent();
        }

        public UIElement GetDefaultElement()
        {

            // No visibility check is made here, unlike DoubleDistanceControl, so Part_List is
            // returned even when hidden.
            return Part_List;
        }

    }
}
