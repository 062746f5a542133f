/*
 * Loads and saves a schema as field descriptors through open and save file dialogs. Import
 * replaces the current fields with those read from the file, and export writes the model of each
 * current field. A failure in either is logged and then shown in a message dialog, using the same
 * context as the file dialog. The file also defines parameter page view models that pair a
 * parameter with a boolean toggle sub-page; the generic form adds an enum choice selector and
 * takes its error and warning from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GongSolutions.Wpf.DragDrop;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using SoldeVik.TelroDor.UI.ViewModels.Dialogs;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed partial class SchemaDefinitionViewModel : BaseValidationViewModel, IDisposable, IDropTarget, ModifyTable.IFieldHelper
    {
        /// <summary>
        /// Each member is a distinct bit so filters can be combined with |; All is 1|2|4|8 = 15.
        /// </summary>
        [Flags]
        private enum FieldFilterType
        {
            None = 0,
            Numeric = 1,
            Date = 2,
            Text = 4,
            Other = 8,
            All = Numeric | Date | Text | Other
        }

        internal async Task<bool> ImportSchemaAsync(object context = null)
        {
            // With no context given, the view model itself owns the file and message dialogs.
            if (context == null) {
                context = this;
            }
            string error = null;
            try {
                var settings = new FileDialogSettings();
                settings.Filter = SchemaFileFilter;
                settings.Multiselect = false;
                // A cancelled dialog returns false without touching the current fields.
                if (!SchemaDefinitionDialogCoordinator.Instance.ShowOpenFileDialog(context, ModifyTableResources.SchemaDefinition_Load_Caption, settings)) {
                    return false;
                }
                string fileName = settings.FileName;
                // The file is read before Clear, so an exception while loading skips Clear and
                // AppendFields and leaves the existing fields in place.
                FieldDescriptorEx[] fields = LoadFromFile(fileName);
                Clear();
                AppendFields(fields, true, true);
                return true;
            }
            catch (Exception ex) {
                Logger.Error(ex, "Failed to import the schema.");
                error = string.Concat(ModifyTableResources.SchemaDefinition_Load_Error_Invalid, Environment.NewLine, ex.Message);
            }
            if (string.IsNullOrEmpty(error)) {
                return false;
            }
            string title = ModifyTableResources.SchemaDefinitionWindow_Title;
            // The message is awaited, so the caller gets false only after the user dismisses the
            // dialog.
            await DialogCoordinator.Instance.ShowMessageAsync(context, title, error, MessageDialogStyle.Affirmative, null);
            return false;
        }

        internal async Task ExportSchemaAsync(object context = null)
        {
            if (context == null) {
                context = this;
            }
            string error = null;
            try {
                var settings = new FileDialogSettings();
                settings.Filter = SchemaFileFilter;
                                // Cancelling the save dialog returns without writing anything.
                                if (!SchemaDefinitionDialogCoordinator.Instance.ShowSaveFileDialog(context, ModifyTableResources.SchemaDefinition_Save_Caption, settings)) {
                    return;
                }
                string fileName = settings.FileName;
                // Fields are written in the order they appear in _fields.
                IEnumerable<FieldDescriptorEx> fields = _fields.Select(x => x.Model);
                SaveToFile(fileName, fields);
            }
            catch (Exception ex) {
                Logger.Error(ex, "Failed to export the schema.");
                error = string.Concat(ModifyTableResources.SchemaDefinition_Save_Error, Environment.NewLine, ex.Message);
            }
            if (string.IsNullOrEmpty(error)) {
                return;
            }
            string title = ModifyTableResources.SchemaDefinitionWindow_Title;
            await DialogCoordinator.Instance.ShowMessageAsync(context, title, error, MessageDialogStyle.Affirmative, null);
        }
    }
}

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class AttributesSelectorViewModel : ParameterPageViewModel
    {
        public AttributesSelectorViewModel(IParameter parameter, IBooleanParameter keepAddAttrib)
        : base(new IParameter[] { parameter, keepAddAttrib }) {
            _title = parameter.DisplayName;
            // The toggle for keepAddAttrib appears as its own sub-page under this page.
            AddAdditionalAttributesVM = new BooleanViewModel(keepAddAttrib);
            AddSubPage(AddAdditionalAttributesVM);
        }
        public BooleanViewModel AddAdditionalAttributesVM {
            get;
        }
    }
    public sealed class AttributesSelectorViewModel<TParam> : AttributesSelectorViewModel
    where TParam : struct
    {
        public AttributesSelectorViewModel(EnumChoiceParameter<TParam> parameter, BooleanParameter keepAddAttrib, bool initParams = false)
        : base(parameter, keepAddAttrib) {
            // The selector edits the same enum parameter as this page, takes this page's title,
            // and starts with every choice selected.
            var params_vm = new ParametersSelectorViewModel<TParam>(parameter, initParams);
            params_vm.Title = Title;
            params_vm.SelectAll = true;
            ParametersSelectorVM = params_vm;
            AddSubPage(ParametersSelectorVM);
        }
        public ParametersSelectorViewModel<TParam> ParametersSelectorVM {
            get;
        }
        /// <summary>
        /// Validation errors come only from the selector; this page adds none of its own.
        /// </summary>
        public override string Error => ParametersSelectorVM.Error;
        public override string Warning {
            get {
                // While the selector reports an error, the warning is empty, so only one message
                // is shown at a time.
                if (!string.IsNullOrEmpty(Error)) {
                    return string.Empty;
                }
                return ParametersSelectorVM.Warning;
            }
        }
    }
}
