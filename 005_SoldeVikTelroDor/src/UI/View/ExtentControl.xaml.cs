using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.View {
    /// <summary>
    /// Input an extent by choosing a custom extent template, a layer or dataset, current or full extents, and a spatial reference.
    /// </summary>
    public partial class ExtentControl : ICustomControl {
        /// <summary>
        /// Constructs control.
        /// </summary>
        public ExtentControl() {
            InitializeComponent();
        }

        #region ICustomControl Members

        public UIElement GetDefaultElement() {
            return (useExtentCheckBox.Visibility == Visibility.Visible) ?
                useExtentCheckBox as UIElement : customButton;
        }

        #endregion
    }
}
