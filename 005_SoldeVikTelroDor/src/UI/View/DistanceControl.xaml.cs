/*
 * Code-behind for a distance input whose default element is chosen from three parts by visibility,
 * preferring the numeric field.
 */
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.View {
    /// <summary>
    /// Input a distance with distance units.
    /// </summary>
    public partial class DistanceControl : ICustomControl {

        /// <summary>
        /// Constructs control.
        /// </summary>
        public DistanceControl() {
            InitializeComponent();
        }

        #region ICustomControl Members

        public UIElement GetDefaultElement() {
            // Falls through numeric, then units, then slider; the slider is returned without a
            // visibility check, e.g. when both other parts are hidden.
            return (PART_Numeric.Visibility == Visibility.Visible) ?
                PART_Numeric as UIElement : ((PART_Units.Visibility == Visibility.Visible) ?
                    PART_Units as UIElement : PART_Slider);
        }

        #endregion
    }
}
