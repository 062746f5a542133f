/*
 * Backs a parameter page that edits an output schema, linking a schema-definition view model to a
 * schema-file parameter and two dataset parameters. Every edit to the schema fields is converted
 * and written into the schema parameter, and schema errors are mirrored into the page's message
 * list. An input dataset change reruns schema initialization. An output dataset change runs that
 * initialization if it has not happened yet, or otherwise hands the output's workspace to the
 * schema view model. Dispose detaches all four event subscriptions.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
    public partial class SchemaPageViewModel : ParameterPageViewModel
    {
        #region Private Members

        /// <summary>
        /// Path of the workspace last handed to UpdateWorkspaceHelper; it is null until then, and
        /// again after a null workspace is passed.
        /// </summary>
        private string _workspacePath;

        #endregion Private Members

        #region Constructors

        public SchemaPageViewModel(IMapSource mapSource, SchemaFileParameter schemaParameter, TableViewParameter inputDatasetParameter, TableViewParameter outputDatasetParameter, string toolName)
          : base(schemaParameter, inputDatasetParameter, outputDatasetParameter)
        {
            _title = schemaParameter.DisplayName;

            var schemaViewModel = SchemaDefinitionViewModel.Create(mapSource);
            schemaViewModel.ToolName = toolName;
            SchemaDefinition = schemaViewModel;

            // The schema view model and both parameters hold references to this instance through
            // these subscriptions, which is why Dispose removes each one.
            SchemaDefinition.SchemaChanged += SchemaChangedHandler;
            SchemaDefinition.ErrorsChanged += SchemaErrorsChangedHandler;
            SchemaParameter = schemaParameter;
            InputDatasetParameter = inputDatasetParameter;
            InputDatasetParameter.ValueChanged += InputDatasetParameterValueChangedHandler;

            OutputDatasetParameter = outputDatasetParameter;
            OutputDatasetParameter.ValueChanged += OutputDatasetParameterValueChangedHandler;
        }

        #endregion Constructors

        #region Event Handlers

        private void SchemaChangedHandler(object sender, SchemaChangedEventArgs e)
        {
            var param = SchemaParameter;
            // The whole field list is rebuilt and sent on every change, not just the edited field.
            var schema = SchemaDefinition.SchemaFields.Select(x => x.ToFieldDescriptorEx()).ToArray();
            param.SetSchema(schema);
        }

        private void SchemaErrorsChangedHandler(object sender, DataErrorsChangedEventArgs e)
        {
            // Clearing before re-adding keeps a single current set of schema errors under this
            // key, so entries do not pile up across notifications.
            _messages.Clear("Schema errors");
            if (SchemaDefinition.HasErrors)
            {
                _messages.Add("Schema errors", SchemaDefinition.SchemaErrors);
            }
            OnPropertyChanged("SchemaErrors", "Complete");
            OnPropertyChanged("HasErrors", "Errors");
        }

        private async void InputDatasetParameterValueChangedHandler(IToolParameter parameter)
        {
            await InitializeSchemaAsync();
        }

        private async void OutputDatasetParameterValueChangedHandler(IToolParameter parameter)
        {
            // Until the schema has been initialized, an output change is handled like an input
            // change, and no workspace is set.
            if (!_isSchemaInitialized)
            {
                await InitializeSchemaAsync();
                return;
            }

            var workspace = await OutputDatasetParameter?.GetWorkspaceAsync();
            await UpdateWorkspaceHelper(workspace);
        }

        #endregion Event Handlers

        #region Public Properties

        private SchemaFileParameter SchemaParameter { get; }
        private TableViewParameter InputDatasetParameter { get; }
        private TableViewParameter OutputDatasetParameter { get; }

        public SchemaDefinitionViewModel SchemaDefinition { get; }

        public string FieldName { get; set; }

        #endregion Public Properties

        #region Private Methods
        private bool _isSchemaInitialized;

        private bool _isInEditMode = true;
        private async Task UpdateWorkspaceHelper(IDatastoreInfo wks)
        {
            var ws = wks?.Path;
            // A matching path means there is nothing to do, which includes two null workspaces in
            // a row. The cache is written before the await below, so a repeated call with the same
            // path during that await returns here.
            if (ws == _workspacePath)
                return;
            _workspacePath = ws;
            if (wks is null)
                return;

            var schemaDef = SchemaDefinition;
            var datastore = await wks.GetDatastoreAsync();
            schemaDef.SetDatastore(datastore);
        }

        #endregion Private Methods

        #region Overrides

        /// <summary>
        /// With zero fields the page is incomplete even when base.SchemaComplete is true.
        /// </summary>
        public override bool Complete => (SchemaDefinition.SchemaFields.Count > 0) && base.SchemaComplete;

        protected override void Dispose(bool disposing)
        {
            var disposed = _disposed;
            // The loop body runs at most once and then breaks. It unsubscribes only when the
            // object is not already disposed and disposing is true.
            while (!disposed)
            {
                if (disposing)
                {
                    SchemaDefinition.SchemaChanged -= SchemaChangedHandler;
                    SchemaDefinition.ErrorsChanged -= SchemaErrorsChangedHandler;
                    InputDatasetParameter.ValueChanged -= InputDatasetParameterValueChangedHandler;
                    OutputDatasetParameter.ValueChanged -= OutputDatasetParameterValueChangedHandler;
                }
                break;
            }
            base.Dispose(disposing);
        }

        #endregion Overrides
    }
}
