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

        private SchemaPageViewModel ViewModel
        {
            get => DataContext as SchemaPageViewModel;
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
            var window = this.FindVisualParent<Window>();
            string errorMessage = null;
            try
            {
                var schemaDefinitionWindow = new SchemaDefinitionWindow
                {
                    DataContext = schema.Fields
                };
                schemaDefinitionWindow.SetOwnerAndIcon(window);
                ToolMonitor.Instance.ContinueMonitoring("XGen.Statistics.SetSchema", StatisticsPropertyType.DefineFields);
                DialogHelper.ShowDialog(string.Concat(schema.Tool.Caption, " - Schema"), schemaDefinitionWindow, new WindowInteropHelper(window).Handle);
            }
            catch (Exception ex)
            {
                ToolExceptionHandler.Instance.Catch(ex, "XGen.Exception.SchemaPage.SchemaDefinitionWindowViewModelError");
                errorMessage = string.Format(CultureInfo.CurrentCulture, Properties.Resources.ErrorRetrievingSchemaDefinition, ex.GetErrorMessage());
            }
            finally
            {
                ToolMonitor.Instance.FinishMonitoring("XGen.Statistics.SetSchema", false);
            }
            if (!string.IsNullOrEmpty(errorMessage))
            {
                var metroWindow = window as MetroWindow;
                if (metroWindow != null)
                {
                    metroWindow.ShowMessageAsync(SharedStrings.Unexpected_Error, errorMessage, MessageDialogStyle.Affirmative, null);
                }
                else
                {
                    MessageBox.Show(window, errorMessage, SharedStrings.Unexpected_Error, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private async void ImportFieldsButton_Click(object sender, RoutedEventArgs e)
        {
            var schema = ViewModel;
            if (schema == null)
            {
                return;
            }
            await Module1.Current.ImportFieldsAsync(this.FindVisualParent<Window>(), schema.Fields);
        }

        private async void LoadFieldSchemaButton_Click(object sender, RoutedEventArgs e)
        {
            var schema = ViewModel;
            if (schema == null)
            {
                return;
            }
            await Module1.Current.LoadFieldSchemaAsync(this.FindVisualParent<Window>(), schema.Fields);
        }

        private void SaveFieldSchemaButton_Click(object sender, RoutedEventArgs e)
        {
            var schema = ViewModel;
            if (schema == null)
            {
                return;
            }
            Module1.Current.SaveFieldSchema(this.FindVisualParent<Window>(), schema.Fields);
        }
    }
}
