/*
 * Code-behind for a XAML user control whose GetDefaultElement picks one of two named parts: the
 * numeric part while it is visible, otherwise the units part.
 */
using ArcGIS.Desktop.Framework.Contracts;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Logique d'interaction pour DoubleDistanceControl.xaml
    /// </summary>
    public partial class DoubleDistanceControl : UserControl, ICustomControl
    {
        public DoubleDistanceControl()
        {
            InitializeComponent();
        }

        public UIElement GetDefaultElement()
        {
            // Only Visibility.Visible selects PART_Numeric, so both Hidden and Collapsed fall
            // through to PART_Units.
            if (PART_Numeric.Visibility == Visibility.Visible)
                return PART_Numeric;
            else
                return PART_Units;
        }

    }
}
