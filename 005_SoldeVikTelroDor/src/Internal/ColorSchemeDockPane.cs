using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;

using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Internal.Mapping.Symbology;

using SoldeVik.TelroDor;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.UI.View;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class ColorSchemeDockPane : DockPane
    {
        /// <summary>
        /// Create the content of this DockPane.
        /// </summary>
        /// <returns>The control shown in the pane.</returns>
        protected abstract Control CreateView();

        /// <summary>
        /// Whether the pane's view takes the colour scheme when it is created (the panes ask for it).
        /// </summary>
        protected bool UseColorScheme { get; set; }

        protected void ApplyColorScheme(bool useColorScheme) => UseColorScheme = useColorScheme;

        /// <summary>
        /// Subscribe to color scheme changes when constructing this pane
        /// </summary>
        public ColorSchemeDockPane()
        {
            ColorManager.ColorSchemeChanged += OnColorSchemeChanged;
        }

        /// <summary>
        /// When the color scheme changes, update the background color of the pane so that it follows
        /// the new color scheme
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnColorSchemeChanged(object sender, ColorSchemeChangedEventArgs e)
        {
            FrameworkElement content = (Content as FrameworkElement);

            if (content != null)
            {
                content.SetValue(Control.BackgroundProperty, ColorManager.ToWindowsBackgroundBrush(e));
            }
        }

        /// <summary>
        /// Create the content of this DockPane by taking whatever is returned from the CreateView
        /// function and preparing it before returning it.
        /// </summary>
        /// <returns></returns>
        protected sealed override Control OnCreateContent()
        {
            Control control = CreateView();
            if (UseColorScheme)
                ColorManager.ApplyColorScheme(control);

            return control;
        }

        protected override Task UninitializeAsync()
        {
            ColorManager.ColorSchemeChanged -= OnColorSchemeChanged;

            return base.UninitializeAsync();
        }
    }
}
