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

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class SchemaViewModel : ParameterPageViewModel
    {
        private ICommand _defineSchemaCommand;
        private ICommand _importFieldsCommand;
        private ICommand _loadSchemaCommand;
        private ICommand _saveSchemaCommand;
        private bool _isSchemaInitialized = false;
        private string _workspacePath;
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
            InputDatasetParameter.AddValueChangeHandler(InputDatasetParameterValueChangedHandler);
            OutputDatasetParameter.AddValueChangeHandler(OutputDatasetParameterValueChangedHandler);
        }

        private void SchemaChangedHandler(object sender, SchemaChangedEventArgs e)
        {
            var target = SchemaParameter;
            var fds = SchemaDefinition.FieldDescriptors.Select(x => x.Model).ToArray();
            target.FieldDescriptors = fds;
        }

        private void SchemaErrorsChangedHandler(object sender, DataErrorsChangedEventArgs e)
        {
            Messages.RemoveErrors("");
            Messages.RemoveWarnings("");
            if (SchemaDefinition.HasWarnings)
            {
                Messages.AddWarning("", SchemaDefinition.Warnings);
            }
            else if (SchemaDefinition.HasErrors)
            {
                Messages.AddError("", SchemaDefinition.CustomFieldValidationErrors);
            }
            NotifyPropertiesChanged(nameof(ValidationErrors), nameof(HasErrors));
            NotifyPropertiesChanged("", "");
        }

        private async void InputDatasetParameterValueChangedHandler(IParameter parameter)
        {
            //Initialize the schema ui control
            await InitializeSchema();
        }

        private async void OutputDatasetParameterValueChangedHandler(IParameter parameter)
        {
            if (!_isSchemaInitialized)
            {
                await InitializeSchema();
                return;
            }

            IDatasetSource2 outputWorkspace = await Parameters.OutputWorkspaceParameterBufferQueuedTask(OutputDatasetParameter);

            await UpdateWorkspaceHelper(outputWorkspace);
        }

        private TableDescriptor SchemaParameter { get; }

        private SourceItemList InputDatasetParameter { get; }

        private DatasetParameter OutputDatasetParameter { get; }

        public SchemaDefinitionViewModel SchemaDefinition { get; }


        public ICommand DefineSchemaCommand => _defineSchemaCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () => await DefineSchema(), null, false);

        private async Task DefineSchema()
        {
            SingletonHolder2255.RecordStart("", StatisticsPropertyType.DefineFields);

            string dialogResult = null;

            try
            {
                try
                {
                    string schemaInputNameWithType = string.Concat(Owner.Title, "");
                    SchemaDefinitionDialogCoordinator.Instance.Show(this, schemaInputNameWithType, SchemaDefinition);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error viewing the whereclause dialog");
                    dialogResult = string.Concat(Properties.Resources.DefineSchemaErrorMessage, Environment.NewLine, ex.Message);
                }
            }
            finally
            {
                SingletonHolder2265.RecordEnd("", false);
            }

            if (string.IsNullOrEmpty(dialogResult))
                return;

            string caption = Properties.Resources.ErrorCaption;

            await DialogCoordinator.Instance.ShowMessageAsync(
                this,
                caption,
                dialogResult,
                MessageDialogStyle.Affirmative,
                null);
        }

        public ICommand ImportFieldsCommand => _importFieldsCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () => await Actions.ExecuteWorkspaceOverwriteAction(SchemaDefinition, this), null, false);

        public ICommand LoadSchemaCommand => _loadSchemaCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () => await Actions.LoadSchemaFromDisc(SchemaDefinition, this), null, false);

        public ICommand SaveSchemaCommand => _saveSchemaCommand ??= AsyncCommandFactory.CreateAsyncCommand(async () => await Actions.SaveSchemaToDisc(SchemaDefinition, this), null, false);

        #region private and public methods

        public string FieldName { get; set; }

        private async Task InitializeSchema()
        {
            try
            {
                if (_isInEditMode)
                {
                    //Determine if we already have a workspace pre-loaded
                    IDatasetSource2 outputWorkspace = await Parameters.OutputWorkspaceParameterBufferQueuedTask(OutputDatasetParameter);
                    if (outputWorkspace is null && XtSingleton<BehaviorSettings>.Instance.ClearSchemaUponInputLayerChange
                        && !_isSchemaInitialized)
                        return;

                    IFieldDefinition[] fields = (InputDatasetParameter.Value as IFieldSource)?.Fields;
                    //There is no input so clear out the "current" grid of fields
                    if (fields is null)
                    {
                        SchemaDefinition.SetDefinition(null, null);
                        return;
                    }

                    await UpdateWorkspaceHelper(outputWorkspace);

                    fields = fields.Where(x => x.IsEditable || x.Type == Objects.Data.FieldType.OID || x.Type == Objects.Data.FieldType.Geometry).ToArray();
                    var fieldDescriptors = fields.ToFieldDescriptors().ToList();
                    var fieldDescriptorEx = fields.ToFieldDescriptors().ToList();
                    var fds = fieldDescriptors.FirstOrDefault(x => x.Type == Objects.Data.FieldType.Geometry);
                    if (fds is not null)
                    {
                        var geometryDescriptor = await InputDatasetParameter.Value.InitializeGeometryDescriptor();
                        if (geometryDescriptor is not null)
                        {
                            var fdp = fieldDescriptorEx.FirstOrDefault(x => x.Type == Objects.Data.FieldType.Geometry);
                            var originalGeometryDescriptor = await InputDatasetParameter.Value.InitializeGeometryDescriptor();

                            fds.UpdateGeometryDescriptor(geometryDescriptor);
                            fdp.UpdateGeometryDescriptor(originalGeometryDescriptor);

                            string lengthField = geometryDescriptor.ShapeLengthFieldName?.Split('.').Last();
                            if (!string.IsNullOrWhiteSpace(lengthField))
                            {
                                var lf = fieldDescriptors.FirstOrDefault(x => string.Equals(x.Name.Split('.').Last(), lengthField));
                                fieldDescriptors.Remove(lf);
                            }
                            string areaField = geometryDescriptor.ShapeAreaFieldName?.Split('.').Last();
                            if (!string.IsNullOrWhiteSpace(areaField))
                            {
                                var af = fieldDescriptors.FirstOrDefault(x => string.Equals(x.Name.Split('.').Last(), areaField));
                                fieldDescriptors.Remove(af);
                            }
                        }
                    }
                    SchemaDefinition.SetDefinition(fieldDescriptors, fieldDescriptorEx);
                }
                _isSchemaInitialized = true;
            }
            catch (Exception ex)
            {
                Logger.Warning(ex);
            }
        }

        private async Task UpdateWorkspaceHelper(IDatasetSource2 wks)
        {
            string wksPath = wks?.GetPath();
            if (Equals(_workspacePath, wksPath))
                return;
            _workspacePath = wksPath;
            if (wks is null)
                return;

            SchemaDefinition.TargetSchema = await wks.GetTableSchemaAsync();
        }

        #endregion
        public override bool Complete
        {
            get { return (SchemaDefinition.FieldDescriptors.Count() > 0) && this.IsValid; }
        }

        #region IDisposable Support
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    SchemaDefinition.SchemaChanged -= SchemaChangedHandler;
                    SchemaDefinition.ErrorsChanged -= SchemaErrorsChangedHandler;
                    InputDatasetParameter.RemoveValueChangeHandler(InputDatasetParameterValueChangedHandler);
                    OutputDatasetParameter.RemoveValueChangeHandler(OutputDatasetParameterValueChangedHandler);
                }
            }
            base.Dispose(disposing);
        }
        #endregion IDisposable Support
    }
}
