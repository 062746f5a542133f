/*
 * Backs a tool page that edits an output table's schema and keeps it in step with an input dataset
 * and an output datastore. The constructor subscribes to change events from a nested schema editor
 * and from the input and output parameters. An input change rebuilds the field grid from the
 * input's editable, OID and geometry fields. An output change reloads the workspace schema helper
 * only when the datastore path differs from the last one seen. Editor edits are written back into
 * the schema parameter's Fields, editor validation results are copied into the page's messages,
 * and Dispose removes every handler the constructor added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.Tools.Settings;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;
using SoldeVik.TelroDor.UI.ViewModels.Dialogs;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.MahApps.Metro.Controls.Dialogs;
using System.ComponentModel;
using SoldeVik.TelroDor.Logging;
using SoldeVik.TelroDor.UI.Common.Dialogs;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class SchemaViewModel : ParameterPageViewModel
    {
        private ICommand _defineSchemaCommand;
        private ICommand _importFieldsCommand;
        private ICommand _loadSchemaCommand;
        private ICommand _saveSchemaCommand;
        /// <summary>
        /// Set true only after an InitializeSchema run that neither returns early nor throws; until
        /// then an output change triggers a full initialization rather than just a workspace
        /// refresh.
        /// </summary>
        private bool _isSchemaInitialized = false;
        /// <summary>
        /// Path of the datastore last passed to UpdateWorkspaceHelper, used to skip reloading the
        /// schema helper when the path is unchanged; null when no datastore was loaded.
        /// </summary>
        private string _workspacePath;
        /// <summary>
        /// Nothing in this class changes this flag, so InitializeSchema always takes its editing
        /// branch.
        /// </summary>
        private bool _isInEditMode = true;

        public SchemaViewModel(IMapHolder mapSource, TableDescriptor schemaParameter, SourceItemList inputDatasetParameter, DatasetParameter outputDatasetParameter, string toolName) : base(new IParameter[] { schemaParameter, inputDatasetParameter, outputDatasetParameter })
        {
            _title = schemaParameter.DisplayName;
            SchemaParameter = schemaParameter;
            InputDatasetParameter = inputDatasetParameter;
            OutputDatasetParameter = outputDatasetParameter;
            SchemaDefinition = new SchemaDefinitionViewModel(mapSource) { ToolName = toolName };
            SchemaDefinition.SchemaChanged += SchemaChangedHandler; //Always wire up SchemaChanged before setting Schema
            SchemaDefinition.ErrorsChanged += SchemaErrorsChangedHandler; //This will handle Schema validation
            InputDatasetParameter.ValueChanged += InputDatasetParameterValueChangedHandler;
            OutputDatasetParameter.ValueChanged += OutputDatasetParameterValueChangedHandler;
        }

        private void SchemaChangedHandler(object sender, SchemaChangedEventArgs e)
        {
            var target = SchemaParameter;
            // Copies the editor's current field models, in grid order, into the schema parameter,
            // replacing its whole Fields array on every change.
            var fds = SchemaDefinition.FieldsCollection.Select(x => x.Model).ToArray();
            target.Fields = fds;
        }

        private void SchemaErrorsChangedHandler(object sender, DataErrorsChangedEventArgs e)
        {
            // Messages are cleared and refilled each time; warnings take precedence, so when
            // fields have both warnings and errors only the warnings are shown.
            Messages.ClearErrors("");
            Messages.ClearWarnings("");
            if (SchemaDefinition.HasWarningsInFields)
            {
                Messages.SetWarnings("", SchemaDefinition.GetWarnings());
            }
            else if (SchemaDefinition.HasErrorsInFields)
            {
                Messages.SetErrors("", SchemaDefinition.GetErrors());
            }
            // Lets bindings re-read Error and HasErrors, which Complete also depends on.
            OnPropertyChanged(nameof(Error), nameof(HasErrors));
            OnPropertyChanged("", "");
        }

        private async void InputDatasetParameterValueChangedHandler(IParameter parameter)
        {
            //Initialize the schema ui control
            await InitializeSchema();
        }

        private async void OutputDatasetParameterValueChangedHandler(IParameter parameter)
        {
            // Until the input has produced a schema, an output change runs the full
            // initialization, which itself loads the datastore and updates the workspace helper.
            if (!_isSchemaInitialized)
            {
                await InitializeSchema();
                return;
            }

            IDatasetSource2 outputWorkspace = await OutputDatasetParameter.LoadDatastoreAsync();

            await UpdateWorkspaceHelper(outputWorkspace);
        }

        private TableDescriptor SchemaParameter { get; }

        private SourceItemList InputDatasetParameter { get; }

        private DatasetParameter OutputDatasetParameter { get; }

        public SchemaDefinitionViewModel SchemaDefinition { get; }


        /// <summary>
        /// Built lazily on first access and cached in the field, so every later access returns the
        /// same command instance.
        /// </summary>
        public ICommand DefineSchemaCommand => _defineSchemaCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () => await DefineSchema(), null, false);

        private async Task DefineSchema()
        {
            SingletonHolder2255.RecordStart("", StatisticsPropertyType.DefineFields);

            // Stays null unless showing the window throws; a non-empty message is then shown in a
            // message box after the end record is written.
            string dialogResult = null;

            try
            {
                try
                {
                    string schemaInputNameWithType = string.Concat(Title, "");
                    SchemaDefinitionDialogCoordinator.Instance.ShowSchemaDefinitionWindow(this, schemaInputNameWithType, SchemaDefinition);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error viewing the whereclause dialog");
                    dialogResult = string.Concat(ModifyTableResources.SchemaDefinition_DefineFields_Error, Environment.NewLine, ex.Message);
                }
            }
            finally
            {
                // Runs whether or not the dialog call threw, so each start record is paired with
                // an end record.
                SingletonHolder2265.RecordEnd("", false);
            }

            if (string.IsNullOrEmpty(dialogResult))
                return;

            string caption = ModifyTableResources.SchemaDefinition_DefineFields_DisplayName;

            await DialogCoordinator.Instance.ShowMessageAsync(
                this,
                caption,
                dialogResult,
                MessageDialogStyle.Affirmative,
                null);
        }

        /// <summary>
        /// The import, load and save commands all delegate to the schema editor, passing this page
        /// as the dialog context.
        /// </summary>
        public ICommand ImportFieldsCommand => _importFieldsCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () => await SchemaDefinition.AddFieldsFromDatasetAsync(this), null, false);

        public ICommand LoadSchemaCommand => _loadSchemaCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () => await SchemaDefinition.ImportSchemaAsync(this), null, false);

        public ICommand SaveSchemaCommand => _saveSchemaCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () => await SchemaDefinition.ExportSchemaAsync(this), null, false);

        #region private and public methods

        public string FieldName { get; set; }

        private async Task InitializeSchema()
        {
            try
            {
                if (_isInEditMode)
                {
                    //Determine if we already have a workspace pre-loaded
                    IDatasetSource2 outputWorkspace = await OutputDatasetParameter.LoadDatastoreAsync();
                    // With no output datastore, the clear-on-input-change setting on, and nothing
                    // initialized yet, this returns without touching the grid and leaves
                    // _isSchemaInitialized false, so a later output change retries.
                    if (outputWorkspace is null && XtSingleton<BehaviorSettings>.Instance.ClearSchemaUponInputLayerChange
                        && !_isSchemaInitialized)
                        return;

                    // Fields come only from the first input entry; the result is null when there
                    // is no entry, the entry exposes no fields, or its field list is null.
                    IFieldDefinition[] fields = (InputDatasetParameter.FirstEntry as IFieldSource)?.Fields?.ToArray();
                    //There is no input so clear out the "current" grid of fields
                    if (fields is null)
                    {
                        SchemaDefinition.Initialize(null, null);
                        return;
                    }

                    await UpdateWorkspaceHelper(outputWorkspace);

                    // Keeps editable fields and also keeps OID and geometry fields even when they
                    // are not editable.
                    fields = fields.Where(x => x.IsEditable || x.FieldType == Objects.Data.FieldType.OID || x.FieldType == Objects.Data.FieldType.Geometry).ToArray();
                    // Two separate lists are built from the same fields: this one is trimmed and
                    // shown in the grid, while fieldDescriptorEx keeps every field and is passed
                    // alongside it.
                    var fieldDescriptors = fields.ToFieldDescriptors().ToList();
                    var fieldDescriptorEx = fields.ToFieldDescriptors().ToList();
                    var fds = fieldDescriptors.FirstOrDefault(x => x.Type == Objects.Data.FieldType.Geometry);
                    if (fds is not null)
                    {
                        var geometryDescriptor = await InputDatasetParameter.FirstEntry.GetGeometryDefAsync();
                        if (geometryDescriptor is not null)
                        {
                            var fdp = fieldDescriptorEx.FirstOrDefault(x => x.Type == Objects.Data.FieldType.Geometry);
                            var originalGeometryDescriptor = await InputDatasetParameter.FirstEntry.GetGeometryDefAsync();

                            fds.GeometryDef = geometryDescriptor;
                            fdp.GeometryDef = originalGeometryDescriptor;

                            // Names are compared by the part after the last dot, so a geometry
                            // length field "a.b.Len" matches a field named "x.Len"; length and
                            // area fields are removed only from the displayed list.
                            string lengthField = geometryDescriptor.LengthField?.Split('.').Last();
                            if (!string.IsNullOrWhiteSpace(lengthField))
                            {
                                var lf = fieldDescriptors.FirstOrDefault(x => string.Equals(x.Name.Split('.').Last(), lengthField));
                                // If no field matches, lf is null and Remove returns false,
                                // leaving the list unchanged.
                                fieldDescriptors.Remove(lf);
                            }
                            string areaField = geometryDescriptor.AreaField?.Split('.').Last();
                            if (!string.IsNullOrWhiteSpace(areaField))
                            {
                                var af = fieldDescriptors.FirstOrDefault(x => string.Equals(x.Name.Split('.').Last(), areaField));
                                fieldDescriptors.Remove(af);
                            }
                        }
                    }
                    SchemaDefinition.Initialize(fieldDescriptors, fieldDescriptorEx);
                }
                _isSchemaInitialized = true;
            }
            catch (Exception ex)
            {
                // Any failure is logged as a warning and swallowed, so _isSchemaInitialized keeps
                // its previous value.
                Logger.Warning(ex);
            }
        }

        private async Task UpdateWorkspaceHelper(IDatasetSource2 wks)
        {
            string wksPath = wks?.Path;
            // object.Equals treats two nulls as equal, so repeated calls with no datastore return
            // here.
            if (Equals(_workspacePath, wksPath))
                return;
            // The path is recorded before the null check, so a null datastore resets it and a
            // later datastore at the earlier path is reloaded.
            _workspacePath = wksPath;
            if (wks is null)
                return;

            SchemaDefinition.WorkspaceHelper = await TableSchema.LoadFromItemAsync(wks);
        }

        #endregion
        public override bool Complete
        {
            // Requires at least one field in the editor as well as no errors.
            get { return (SchemaDefinition.FieldsCollection.Count > 0) && !HasErrors; }
        }

        #region IDisposable Support
        protected override void Dispose(bool disposing)
        {
            // The IsDisposed guard makes handler removal happen only once and only when disposing;
            // the base Dispose is still called on every call.
            if (!IsDisposed)
            {
                if (disposing)
                {
                    SchemaDefinition.SchemaChanged -= SchemaChangedHandler;
                    SchemaDefinition.ErrorsChanged -= SchemaErrorsChangedHandler;
                    InputDatasetParameter.ValueChanged -= InputDatasetParameterValueChangedHandler;
                    OutputDatasetParameter.ValueChanged -= OutputDatasetParameterValueChangedHandler;
                }
            }
            base.Dispose(disposing);
        }
        #endregion IDisposable Support
    }
}
