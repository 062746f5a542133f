/*
 * Builds the page from its XAML and picks its default element according to whether fieldNameBox is
 * currently enabled.
 */
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.UI.View.Pages
{
    public partial class IdFieldPage : UserControl, ICustomControl
    {
        public IdFieldPage()
        {
            InitializeComponent();
        }

        public UIElement GetDefaultElement()
        {
            // When fieldNameBox is disabled, addIDField is returned instead.
            if (!fieldNameBox.IsEnabled)
                return addIDField;
            else
                return fieldNameBox;
        }
    }
}
