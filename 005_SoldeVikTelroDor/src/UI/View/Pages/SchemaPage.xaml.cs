/*
 * Code-behind for a page whose four buttons each pass a field-schema task to the SchemaDefinition
 * of the SchemaViewModel in DataContext, together with the hosting window. Each click handler does
 * nothing when DataContext is not a SchemaViewModel. Defining fields opens a modal window bound to
 * that SchemaDefinition, between RecordStart and RecordEnd calls, and shows any failure in a
 * message afterwards. GetDefaultElement chooses which button gets the starting point.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Editing.Events;
using ArcGIS.Core.Events;
using SoldeVik.TelroDor.UI.ViewModels.Pages;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.MahApps.Metro.Controls;

namespace SoldeVik.TelroDor.UI.View.Pages
{
    /// <summary>
    /// Interaction logic for SchemaPage.xaml
    /// </summary>
    public partial class SchemaPage : UserControl, ICustomControl
    {
        public SchemaPage()
        {
            InitializeComponent();
        }

        private SchemaViewModel ViewModel
        {
            // The as-cast gives null when DataContext is unset or of another type, which is why
            // every handler checks for null first.
            get => DataContext as SchemaViewModel;
        }

        public System.Windows.UIElement GetDefaultElement()
        {
            //Place where their is a starting point, return your default element
            var elements = new[]
            {
                DefineFieldsButton,
                ImportFieldsButton,
                LoadFieldSchemaButton,
                SaveFieldSchemaButton
            };
            // Array order sets priority: with DefineFieldsButton collapsed and ImportFieldsButton
            // visible, ImportFieldsButton is returned; null comes back when none is visible.
            for (int i = 0; i < elements.Length; i++)
            {
                var element = elements[i];
                if (element != null && element.Visibility == System.Windows.Visibility.Visible)
                {
                    return element;
                }
            }
            return null;
        }

        private void DefineFieldsButton_Click(object sender, RoutedEventArgs e)
        {
            var schema = ViewModel;
            if (schema == null)
            {
                return;
            }
            // GetWindow returns null when the page is not hosted in a window, so the dialog owner
            // and message parent may be null.
            var window = Window.GetWindow(this);
            // The message is only stored in catch, so RecordEnd in finally runs first and the
            // error is shown after the dialog has closed.
            string errorMessage = null;
            try
            {
                var schemaDefinitionWindow = new SchemaDefinitionWindow
                {
                    DataContext = schema.SchemaDefinition
                };
                schemaDefinitionWindow.Owner = window;
                SingletonHolder2255.RecordStart("XGen.Statistics.SetSchema", StatisticsPropertyType.DefineFields);
                WindowPersistence.ShowDialog(string.Concat(schema.SchemaDefinition.ToolName, " - Schema"), schemaDefinitionWindow);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "XGen.Exception.SchemaPage.SchemaDefinitionWindowViewModelError");
                errorMessage = string.Concat(ModifyTableResources.SchemaDefinition_DefineFields_Error, Environment.NewLine, ex.Message);
            }
            finally
            {
                // In finally, so it runs whether ShowDialog returns normally or the window setup
                // throws.
                SingletonHolder2265.RecordEnd("XGen.Statistics.SetSchema", false);
            }
            if (!string.IsNullOrEmpty(errorMessage))
            {
                // MetroWindow hosts get a Metro message dialog that is not awaited; any other host
                // gets a blocking error MessageBox.
                var metroWindow = window as MetroWindow;
                if (metroWindow != null)
                {
                    metroWindow.ShowMessageAsync(ModifyTableResources.SchemaDefinition_DefineFields_DisplayName, errorMessage, MessageDialogStyle.Affirmative, null);
                }
                else
                {
                    MessageBox.Show(window, errorMessage, ModifyTableResources.SchemaDefinition_DefineFields_DisplayName, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Being async void, an exception from the awaited call is raised on the UI dispatcher
        /// rather than to a caller.
        /// </summary>
        private async void ImportFieldsButton_Click(object sender, RoutedEventArgs e)
        {
            var schema = ViewModel;
            if (schema == null)
            {
                return;
            }
            await schema.SchemaDefinition.AddFieldsFromDatasetAsync(Window.GetWindow(this));
        }

        private async void LoadFieldSchemaButton_Click(object sender, RoutedEventArgs e)
        {
            var schema = ViewModel;
            if (schema == null)
            {
                return;
            }
            await schema.SchemaDefinition.ImportSchemaAsync(Window.GetWindow(this));
        }

        private void SaveFieldSchemaButton_Click(object sender, RoutedEventArgs e)
        {
            var schema = ViewModel;
            if (schema == null)
            {
                return;
            }
            // The returned task is discarded, so the handler returns at once and does not observe
            // the export's result.
            _ = schema.SchemaDefinition.ExportSchemaAsync(Window.GetWindow(this));
        }
    }
}
