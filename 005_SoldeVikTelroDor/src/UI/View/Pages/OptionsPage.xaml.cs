/*
 * Adds a support button to the page and to each user control found inside its items, and recolors
 * those inner buttons whenever XtUIManager raises ColorSchemeChanged.
 */
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.UI.Common;
using static SoldeVik.TelroDor.UI.Common.UIHelper;

namespace SoldeVik.TelroDor.UI.View.Pages
{
    /// <summary>
    /// Interaction logic for OptionsPage.xaml
    /// </summary>
    public partial class OptionsPage : UserControl
    {
        public OptionsPage()
        {
            InitializeComponent();
            // Inner controls are handled on Loaded because item containers may not have been
            // generated while the constructor runs.
            Loaded += OptionsPage_Loaded;

            UIHelper.AddSupportsButton(this);

            // The handler is detached again in OptionsPage_Unloaded so the event source stops
            // referencing this page.
            XtUIManager.ColorSchemeChanged +=
              OnXtUIManagerColorSchemeChanged;
            Unloaded += OptionsPage_Unloaded;
        }

        void OptionsPage_Loaded(object sender, RoutedEventArgs e)
        {
            foreach (var item in ItemsControl.Items)
            {
                var container = ItemsControl.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
                // ContainerFromItem returns null for items whose container has not been generated,
                // such as virtualized ones; those items are skipped and get no button.
                if (container == null)
                    continue;

                var uc = FindVisualChild<UserControl>(container);
                if (uc == null)
                    continue;

                UIHelper.AddSupportsButton(uc);
            }
        }

        private void OnXtUIManagerColorSchemeChanged(object sender, ColorSchemeChangedEventArgs e)
        {
            foreach (var item in ItemsControl.Items)
            {
                var container = ItemsControl.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;
                if (container == null)
                    continue;

                var uc = FindVisualChild<UserControl>(container);
                if (uc == null)
                    continue;

                // Only the inner controls are recolored here; the button added to the page itself
                // in the constructor is not passed.
                UIHelper.SetSupportButtonColorScheme(uc, e.ColorScheme);
            }
        }

        private void OptionsPage_Unloaded(object sender, RoutedEventArgs e)
        {
            XtUIManager.ColorSchemeChanged -=
              OnXtUIManagerColorSchemeChanged;
        }
    }
}
