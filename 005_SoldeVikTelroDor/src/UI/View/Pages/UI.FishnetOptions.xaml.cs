/*
 * Code-behind for several WPF pages, each a UserControl whose layout is loaded from its XAML by
 * InitializeComponent. Five pages implement ICustomControl by returning one named child from
 * GetDefaultElement. Four return a fixed control, while the identity fields page chooses among
 * three depending on which are enabled.
 */
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.Tools.Parameters;
using XTools.XToolsPro.ArcGIS.Common.UI;

namespace SoldeVik.TelroDor.UI.View.Pages
{
    public partial class FishnetOptionsPage : UserControl, ICustomControl
    {
        public FishnetOptionsPage()
        {
            // InitializeComponent creates the named elements such as angleControl, so
            // GetDefaultElement returns null if it runs before this.
            InitializeComponent();
        }

        public UIElement GetDefaultElement()
        {
            return angleControl;
        }
    }

    public partial class IdentityFieldsPage : UserControl, ICustomControl
    {
        public IdentityFieldsPage()
        {
            InitializeComponent();
        }
        public UIElement GetDefaultElement()
        {
            // Checks in a fixed order: the id text box if enabled, then the overlay text box,
            // otherwise the add-id check box, so a disabled text box is never returned.
            if (idTextBox.IsEnabled) { return idTextBox;}
			else if (overlayTextBox.IsEnabled) { return overlayTextBox; }
            return addIdCheckBox;
        }
    }

    public partial class GPXAttributesPage : UserControl, ICustomControl
    {
        public GPXAttributesPage()
        {
            InitializeComponent();
        }
        public UIElement GetDefaultElement()
        {
            return parametersSelector;
        }
    }

    public partial class AttributesPage : UserControl, ICustomControl
    {
        public AttributesPage()
        {
            InitializeComponent();
        }

        public UIElement GetDefaultElement()
        {
            return parametersSelector;
        }
    }

    public partial class GpxExportAttributesPage : UserControl, ICustomControl
    {
        public GpxExportAttributesPage()
        {
            InitializeComponent();
        }
        
        public UIElement GetDefaultElement()
        {
            return parametersSelector;
        }
    }


    public partial class NearDistancePage : UserControl
    {
        /// <summary>
        /// These near pages do not implement ICustomControl and offer no default element.
        /// </summary>
        public NearDistancePage()
        {
            InitializeComponent();
        }
    }

    public partial class NearOutputTypePage : UserControl
    {
        public NearOutputTypePage()
        {
            InitializeComponent();
        }
    }

}
