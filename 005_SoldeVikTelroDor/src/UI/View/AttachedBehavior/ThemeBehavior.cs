/*
 * Keeps a framework element's colors in step with the color scheme: the Windows scheme is applied
 * when the element initializes, and later scheme changes are reapplied only once it is
 * initialized. For a MetroWindow, the loaded handler centers the icon control found by name in its
 * tree. Handlers are hooked in OnCustomAttach and unhooked in OnCustomDetach.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.View.AttachedBehavior
{
    internal sealed class ThemeBehavior : BaseElementBehavior<FrameworkElement>
    {
        protected override void OnCustomAttach() 
        {
            AssociatedObject.Initialized += OnInitialized;

            ColorScheme.ColorSchemeChanged += OnColorSchemeChanged;

            // Passing true runs the handler even when another handler has already marked Loaded as
            // handled.
            AssociatedObject.AddHandler(FrameworkElement.LoadedEvent, new RoutedEventHandler(OnElementLoaded), true);
        }

        protected override void OnCustomDetach()
        {
            AssociatedObject.Initialized -= OnInitialized;

            ColorScheme.ColorSchemeChanged -= OnColorSchemeChanged;

            AssociatedObject.Loaded -= OnElementLoaded;
        }

        private void OnInitialized(object sender, EventArgs e)
        {
            ColorScheme.ApplyWindowsColorScheme(AssociatedObject);
        }

        private void OnColorSchemeChanged(object sender, ColorSchemeChangedEventArgs e)
        {
            // Changes arriving before initialization are skipped because OnInitialized applies the
            // starting scheme.
            if (!AssociatedObject.IsInitialized)
                return;

            ColorScheme.ApplyColorScheme(AssociatedObject, ColorSchemeHelper.GetColorSchemeFromArg(e));
        }

        private void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            if (!(AssociatedObject is MetroWindow window))
                return;

            // When no ContentControl named PART_Icon exists, this is null and nothing changes.
            var c = TreeHelper.FindChild<ContentControl>(AssociatedObject, "PART_Icon");
            if (c != null)
            {
                c.HorizontalAlignment = HorizontalAlignment.Center;
            }
        }
    }
}
