/*
 * Hosts a read-only spatial reference view whose only added behaviour is a theme flag: setting
 * ApplyXtoolsTheme to true applies the shared colour scheme, while setting it to false leaves any
 * applied scheme in place.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoldeVik.TelroDor.UI.View
{
    public partial class SpatialReferenceReadOnlyControl : UserControl
    {
        public SpatialReferenceReadOnlyControl()
        {
            InitializeComponent();
        }

        public static readonly DependencyProperty ApplyXtoolsThemeProperty =
            DependencyProperty.Register(
                  name: nameof(ApplyXtoolsTheme),
                  propertyType: typeof(bool),
                  ownerType: typeof(SpatialReferenceReadOnlyControl),
                  typeMetadata: new PropertyMetadata(defaultValue: false, propertyChangedCallback: (d, e) => { if ((bool)e.NewValue == true) Internal.ColorManager.ApplyColorScheme((Control)d); }));
        
        /// <summary>
        /// Defaults to false, so no scheme is applied unless a binding or setter turns it on.
        /// </summary>
        public bool ApplyXtoolsTheme
        {
            get { return (bool)GetValue(ApplyXtoolsThemeProperty); }
            set { SetValue(ApplyXtoolsThemeProperty, value); }
        }
    }
}
