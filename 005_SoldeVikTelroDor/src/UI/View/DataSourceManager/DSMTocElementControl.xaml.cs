/*
 * Code-behind that only loads the control's XAML layout and adds no logic of its own.
 */
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View.DataSourceManager
{
    /// <summary>
    /// Interaction logic for DSMTocElementControl.xaml
    /// </summary>
    public partial class DSMTocElementControl : UserControl
    {
        #region Public Constructors

        public DSMTocElementControl()
        {
            InitializeComponent();
        }

        #endregion Public Constructors
    }
}
