/*
 * Lets the user choose a source or target path and writes the chosen path into the view model's
 * TargetPath. The control reloads its icon theme resources at construction and again on each color
 * scheme change, and unsubscribes from that change event when unloaded. The button handler reads
 * its options from the DataContext, which must implement IDataSourceSelectorCatalog. It then shows
 * either a standard open or save file dialog, or an ItemDialogProvider dialog. Any key press in
 * the content field asks a GPX view model to search.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Tools.Utilities;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.View
{
    /// <summary>
    /// Interaction logic for GPXDataSourceSelector.xaml
    /// </summary>
    public partial class GPXDataSourceSelector : UserControl, ICustomControl
    {
        public GPXDataSourceSelector()
        {
            InitializeComponent();
            XTResources.LoadIconThemeResources(this);
            XtUIManager.XtUIManagerColorSchemeChanged += OnXtUIManagerColorSchemeChanged;
            // The event is reached through the type, so it keeps the handler's target alive;
            // removing the handler on Unloaded lets the control be released.
            Unloaded += (s, e) =>
            {
                XtUIManager.XtUIManagerColorSchemeChanged -= OnXtUIManagerColorSchemeChanged;
            };
        }

        private void OnXtUIManagerColorSchemeChanged(object sender, ColorSchemeChangedEventArgs e)
        {
            XTResources.LoadIconThemeResources(this, e.ColorScheme);
        }

        public System.Windows.UIElement? GetDefaultElement()
        {
            return contentField;
        }

        private void CatalogButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A null DataContext simply returns, but any other object must implement this
            // interface or the cast throws.
            var viewModel = (IDataSourceSelectorCatalog)DataContext;
            if (viewModel == null)
            {
                return;
            }

            if (viewModel.UseFileDialog)
            {
                FileDialog fileDialog;
                if (viewModel.ForOpen)
                {
                    OpenFileDialog folderDialog = new()
                    {
                        CheckPathExists = true,
                        ValidateNames = true,
                        Multiselect = viewModel.Multiselect,
                        Title = XtUIManager.ApplicationTitle,
                        Filter = viewModel.Filter,
                    };
                    fileDialog = folderDialog;
                }
                else
                {
                    SaveFileDialog saveFileDialog = new()
                    {
                        CheckFileExists = viewModel.ForOpen, // ダイアログ表示後、ファイル名の有効性を確認して無効なら警告（Type: Boolean）
                        CheckPathExists = true, // ダイアログ表示後、パスの有効性を確認して無効なら警告（Type: Boolean）
                        OverwritePrompt = true, // ダイアログ表示後、重複上書き警告
                        ValidateNames = true, // ダイアログ表示前、ファイル名確認
                        CreatePrompt = false,
                        Title = XtUIManager.ApplicationTitle,
                        Filter = viewModel.Filter,
                    };
                    fileDialog = saveFileDialog;
                }
                // Only a true result updates TargetPath; a false or null result from a cancelled
                // dialog leaves it unchanged.
                bool? result = fileDialog.ShowDialog(XtUIManager.GetOwner(this));

                if (result == true)
                {
                    viewModel.TargetPath = fileDialog.FileName;
                }
                return;
            }

            // This is reached only when UseFileDialog is false, and the dialog is built from
            // ItemFilter instead of Filter.
            var d = new ItemDialogProvider(XtUIManager.ApplicationTitle, viewModel.ItemFilter, viewModel.Multiselect);
            // A GPX view model opening a source gets the GPX-specific dialog, checked before the
            // generic open and save cases.
            if (DataContext is GPXDataSourceSelectorViewModel viewModel2 && viewModel2.ForOpen)
            {
                if (d.ShowOpenGpxDialog())
                {
                    viewModel.TargetPath = d.FullPath;
                }
                return;
            }

            if (viewModel.ForOpen)
            {
                if (d.ShowOpenDialog())
                {
                    viewModel.TargetPath = d.FullPath;
                }
                return;
            }

            if (d.ShowSaveDialog())
            {
                viewModel.TargetPath = d.FullPath;
            }
        }

        /// <summary>
        /// This runs on every key, not only Enter, and does nothing for view models of other types.
        /// </summary>
        private void contentField_KeyDown(object sender, KeyEventArgs e)
        {
            if (DataContext is GPXDataSourceSelectorViewModel viewModel)
            {
                viewModel.Search();
            }
        }
    }
}
