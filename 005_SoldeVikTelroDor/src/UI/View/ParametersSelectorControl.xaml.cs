/*
 * Hosts a parameters data grid whose cell focus handling starts editing at once. When a cell gains
 * focus, the grid enters edit mode and the control found inside the cell receives keyboard focus.
 * Text boxes then have all their text selected, and combo boxes open their drop-down. The colour
 * scheme is applied once, at construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.View
{
    public partial class ParametersSelectorControl : UserControl, ICustomControl
    {
        public ParametersSelectorControl()
        {
            InitializeComponent();
            ColorManager.ApplyColorScheme(this);
        }

        public UIElement GetDefaultElement()
        {
            return parametersGrid;
        }

        private void DataGridCell_GotFocus(object sender, RoutedEventArgs e)
        {
            // Lookup for the source to be DataGridCell
            if (e.OriginalSource is DataGridCell cell)
            {
                if (sender is DataGrid grid)
                    try
                    {
                        // Edit mode must start before the lookup so that the cell's editing
                        // control exists; any failure here or below is only logged, and focus
                        // moves without editing.
                        grid.BeginEdit(e);

                        if (SoldeVik.TelroDor.UI.Common.WindowHandler.FindVisualChild<Control>(cell) is Control control)
                        {
                            control.Focus();

                            if (control is TextBox textBox)
                                textBox.SelectAll();

                            if (control is ComboBox comboBox)
                                comboBox.IsDropDownOpen = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "Failed to start editing the focused parameter cell.");
                    }
            }
        }
    }
}
