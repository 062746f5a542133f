using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.View {
    /// <summary>
    /// Input an enumerated value.
    /// </summary>
    public partial class EnumValueControl : UserControl {

        /// <summary>
        /// Constructs control.
        /// </summary>
        public EnumValueControl() {
            InitializeComponent();
        }
    }
}
