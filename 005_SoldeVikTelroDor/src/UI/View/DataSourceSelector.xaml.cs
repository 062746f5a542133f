using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using SoldeVik.TelroDor.Tools.Utilities;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.View {
    /// <summary>
    /// Source of data with a list of recent sources and favorite sources.
    /// </summary>
    [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
    public partial class DataSourceSelector : ICustomControl {
        /// <summary>
        /// Constructs control.
        /// </summary>
        public DataSourceSelector() {
            InitializeComponent();
            XtUIManager.XtColorsUI(this);
            // Register event handler for color scheme changes
            XtUIManager.ColorSchemeChanged += OnXtUIManagerColorSchemeChanged;
            Unloaded += delegate {
                XtUIManager.ColorSchemeChanged -= OnXtUIManagerColorSchemeChanged;
            };
        }

        private void OnXtUIManagerColorSchemeChanged(object sender, ColorSchemeChangedEventArgs e) {
            Background = XtUIManager.GetColor(e);
        }

        #region ICustomControl Members

        public UIElement GetDefaultElement() {
            return contentField;
        }

        #endregion

        /// <summary>
        /// Opens a file dialog or a catalog item dialog and passes the selected path to the view model.
        /// </summary>
        private void CatalogButton_Click(object sender, RoutedEventArgs e) {
            var vm = (IDataSourceSelectorCatalog)DataContext; // cast to use IDataSourceSelectorCatalog members
            if (vm == null) {
                return;
            }
            var isGpToolParameter = vm.IsGpToolParameter;
            if (isGpToolParameter) {
                var dialog = !vm.IsInput
                    ? (FileDialog)new SaveFileDialog {AddExtension = false, OverwritePrompt = true, CheckFileExists = false} // Local, don't verify existence of path
                    : new OpenFileDialog { InitialDirectory = vm.InitialLocation };
                dialog.CheckPathExists = true; // Always verify prefix of path
                dialog.RestoreDirectory = true; // Reset to current directory when finished
                dialog.Filter = vm.Filter; // FileFilter, empty string means any file
                dialog.Title = DataSourceSelectorViewModel.DialogTitle;
                if (dialog.ShowDialog(Window.GetWindow(this)) == true) {
                    vm.HandleBrowse(dialog.FileName);
                }
                return;
            }
            var provider = new ItemDialogProvider(DataSourceSelectorViewModel.DialogTitle, vm.BrowseFilter, vm.InitialLocation);
            var selectorViewModel = DataContext as DataSourceSelectorViewModel;
            if (selectorViewModel != null && selectorViewModel.IsWorkspace) {
                if (provider.ShowWorkspaceDialog()) {
                    vm.HandleBrowse(provider.SelectedPath);
                }
                return;
            }
            if (vm.IsInput) {
                if (provider.ShowOpenDialog()) {
                    vm.HandleBrowse(provider.SelectedPath);
                }
            } else if (provider.ShowSaveDialog()) {
                vm.HandleBrowse(provider.SelectedPath);
            }
        }

        private void contentField_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
            var vm=DataContext as DataSourceSelectorViewModel;
            if (vm!=null) {
                vm.HandleAccelerator();
            }
        }
    }
}
