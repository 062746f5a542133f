/*
 * Exports a chosen table's or feature class's selected fields to Excel, and imports edited data
 * back into the top connected layer or standalone table. ConstructParameters and
 * ValidateParameterInternal define and check the input source and field list. Execute turns them
 * into AnalysisSettings for the private Export, which copies the tool's Excel options onto the
 * static ExcelExportHelper and runs a FeatureTaskRunner on the QueuedTask thread. The static
 * CanExport and CanImport flags are recomputed from the top connected map member when the TOC
 * selection, a map member refresh, the project's default geodatabase path or the helper's own
 * state changes. Those external subscriptions exist only while StateChanged has at least one
 * listener.
 */
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.ArcGISPro;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.Tools.EditInExcel
{
    // Tool Name: Edit Data in Excel
    //
    // Description: Export data to, and import from, Excel.

    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = false)]
    public sealed class EditInExcelTool : ToolBase
    {
        /// <summary>
        /// ConstructParameters registers the parameters under these keys and the other methods look
        /// them up by the same strings. Execute also uses the literal value of InputTable, so the
        /// two must stay equal.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputTable = "in_table";
            public const string Fields = "fields";
        }

        #region Private

        /// <summary>
        /// Backing delegate for StateChanged. A null value means there are no listeners, and the
        /// accessors use that to decide when to attach or detach the external subscriptions.
        /// </summary>
        private EventHandler _stateChangedHandler;

        #endregion

        /// <summary>
        /// Builds two required parameters: an input source and a field list hosted by it, so the
        /// field choices come from whichever source is picked.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            DatasetOptions tableFilter = new DatasetOptions();
            // The flags are OR-ed so that both feature classes and plain tables pass the filter.
            tableFilter.DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table;
            SourceItemList inputTable = new SourceItemList(Name, ParameterNames.InputTable, tableFilter, 
                ParameterType.Required, false);

            FieldListParameter fieldsParameter = new FieldListParameter(Name, ParameterNames.Fields, ParameterType.Required);
            fieldsParameter.AddHostParameter(inputTable);
            // Fields whose type the Excel helper cannot handle are filtered out of the field list.
            fieldsParameter.AddFilter(f => ExcelExportHelper.IsSupportedFieldType(f.FieldType));

            var parameters = new NamedItemCollection();
            parameters.Add(inputTable);
            parameters.Add(fieldsParameter);

            return parameters;
        }

        /// <summary>
        /// Checks one parameter per call, adds errors to result and returns it as an already
        /// completed task; no work runs asynchronously.
        /// </summary>
        protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            var paramName = param.Name;

            if (paramName == ParameterNames.InputTable)
            {
                // The `as` gives null when the selected item is not a field source; then no check
                // runs and no error is added.
                var inputTable = ((IDataSourceCollection2)param).Selected as IFieldSource;

                if (inputTable != null)
                {
                    // Exportability is checked first, so an unsupported source reports only the
                    // type mismatch and returns before the field check.
                    if (!ExcelExportHelper.Instance.CanExport(inputTable))
                    {
                        result.AddError(Properties.Resources.TypeMismatch, ErrorSeverity.High);
                        return Task.FromResult(result);
                    }

                    IFieldDefinition[] fields = inputTable.Fields;

                    // A null field array and an empty one both produce the no-fields error.
                    if (fields == null || fields.Length == 0)
                    {
                        result.AddError(Properties.Resources.NoFields, ErrorSeverity.High);
                        return Task.FromResult(result);
                    }
                }
            }
            else if (paramName == ParameterNames.Fields)
            {
                var selectedFields = ((ISelectedFieldsParameter)param).SelectedFields;
                // A null selection counts as zero, which skips the limit check entirely.
                var count = selectedFields?.Count() ?? 0;

                if (count > 0)
                {
                    // With a cap of 16384, selecting 16384 fields passes and 16385 adds the error;
                    // the limit value is formatted into the message.
                    int limit = 16384;

                    if (count > limit)
                    {
                        result.AddError(string.Format(Properties.Resources.FieldsLimitExceeded, limit), ErrorSeverity.High);
                    }
                }
            }

            return Task.FromResult(result);
        }

        #region Execution

        /// <summary>
        /// Exports data to Excel
        /// </summary>
        /// <param name="parameters">Input table and fields</param>
        /// <param name="cancelTracker"></param>
        /// <param name="options"></param>
        /// <param name="messages"></param>
        /// <returns></returns>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker cancelTracker = null, 
            OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters["in_table"];
            IDataSource dataSource = inputDataSourceParameter.FirstEntry;
            // Selection is used only when the parameter asks for it and the source really has
            // selected rows. The && skips the asynchronous HasSelection query when UseSelection is
            // false.
            bool useSelection = inputDataSourceParameter.UseSelection
                && await inputDataSourceParameter.HasSelection.GetValueAsync();

            // The statistics calls run on the QueuedTask thread and are awaited before the field
            // list is read.
            await QueuedTask.Run(() =>
            {
                // add table to statistics
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                // Passing useSelection makes the recorded row count match the rows that will
                // actually be exported.
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
            });

            var fieldsParameter = parameters.GetValue<ISelectedFieldsParameter>(ParameterNames.Fields);
            var fields = fieldsParameter.SelectedFields;
            // Only field names are passed on. With no field selection, FieldNames stays null and
            // the recorded count is zero.
            var selectedFields = fields?.Select(f => f.Name).ToList();
            StatisticsManager.SetValue(Name, StatisticsPropertyType.FieldsCount, selectedFields?.Count ?? 0); 

            var xlParams = new AnalysisSettings
            {
                Layer = dataSource.ToSource(),
                UseSelection = useSelection,
                FieldNames = selectedFields
            };

            // Goes through the shared private Export so the coded-domain and validation options
            // are applied before the run.
            await Export(cancelTracker, xlParams);
        }

        /// <summary>
        /// Gets the top connected layer or standalone table
        /// </summary>
        /// <returns></returns>
        public static IMapNode GetSelectedTocItem()
        {
            // Picks the first connected map member in flattened map order: layers are tried before
            // standalone tables, and null is returned when there is no active view.
            var mapView = MapView.Active;

            if (mapView == null)
            {
                return null;
            }

            var layerList = mapView.Map.GetLayersAsFlattenedList();
            var layer = layerList.Where(l => l.ConnectionStatus == ConnectionStatus.Connected);
            // Only the first connected layer is considered. If it is not a BasicFeatureLayer, the
            // search moves on to standalone tables instead of trying later layers.
            var bfl = layer.FirstOrDefault() as BasicFeatureLayer;

            if (bfl != null)
            {
                return bfl.ToLayer<IFeatureDataLayer>();
            }

            var satList = mapView.Map.GetStandaloneTablesAsFlattenedList();
            var sat = satList.Where(l => l.ConnectionStatus == ConnectionStatus.Connected).FirstOrDefault();

            if (sat != null)
            {
                return sat.ToLayer<IRasterLayer>();
            }

            return null;
        }

        /// <summary>
        /// Gets the top connected layer or standalone table as a data source
        /// </summary>
        /// <returns></returns>
        private static async Task<IFieldSource> GetSelectedTableDataSource()
        {
            // Uses the same rule as GetSelectedTocItem but returns a field source built on the
            // QueuedTask thread. Null means there is no active view, no match, or the proxy
            // conversion gave null.
            var mapView = MapView.Active;

            if (mapView == null)
            {
                return null;
            }

            var layerList = mapView.Map.GetLayersAsFlattenedList();
            var layer = layerList.Where(l => l.ConnectionStatus == ConnectionStatus.Connected).FirstOrDefault() as BasicFeatureLayer;

            if (layer != null)
            {
                var proxy = layer.ToLayer<IFeatureDataLayer>();

                if (proxy != null)
                {
                    // The source object is constructed inside QueuedTask.Run and only the finished
                    // object is returned.
                    return await QueuedTask.Run(() => new FeatureSource2(proxy));
                }
            }

            var satList = mapView.Map.GetStandaloneTablesAsFlattenedList();
            var sat = satList.Where(l => l.ConnectionStatus == ConnectionStatus.Connected).FirstOrDefault();

            if (sat != null)
            {
                var tableProxy = sat.ToLayer<IRasterLayer>();

                if (tableProxy != null)
                {
                    return await QueuedTask.Run(() => new TableSource2(tableProxy));
                }
            }

            return null;
        }

        #endregion Execution

        #region "Export"

        /// <summary>
        /// Static, so its value is shared by every instance; UpdateCanExport writes it and
        /// StateChanged listeners read it.
        /// </summary>
        public static bool CanExport { get; set; }

        /// <summary>
        /// Updates the static member that determines whether 
        /// export can be enabled.
        /// </summary>
        /// <returns></returns>
        private static async Task UpdateCanExport()
        {
            // Any exception is logged and clears the flag, so a failure never leaves an earlier
            // true in place.
            try
            {
                var layerOrTable = await GetSelectedTableDataSource();

                // A null source short-circuits to false before the helper is asked.
                CanExport = layerOrTable != null && ExcelExportHelper.Instance.CanExport(layerOrTable);
            }
            catch (Exception e)
            {
                CanExport = false;
                SingletonHolder0275.LogException(e);
            }
        }

        /// <summary>
        /// Packages the top layer or table and forwards it to the Excel executor.
        /// </summary>
        /// <param name="cancelTracker"></param>
        /// <returns></returns>
        public async Task Export(ICancelTracker cancelTracker)
        {
            // Uses the top connected source with default settings: no field list and no selection,
            // unlike Execute.
            var layerOrTable = await GetSelectedTableDataSource();

            if (!ExcelExportHelper.Instance.CanExport(layerOrTable))
            {
                // A source the helper refuses becomes a ToolException carrying the layer-not-found
                // message.
                throw new ToolException(Properties.Resources.LayerNotFound);
            }

            var xlParams = new AnalysisSettings
            {
                Layer = layerOrTable.ToSource()
            };

            await Export(cancelTracker, xlParams);
        }

        private Task Export(ICancelTracker cancelTracker, AnalysisSettings parameters)
        {
            // These are static helper settings, set from this instance just before each run, so
            // whichever tool exports last determines them.
            ExcelExportHelper.CodedDomainFormat = CodedDomainExportFormat;
            ExcelExportHelper.UseExcelValidation = UseExcelValidation;

            ParameterStatistics.SetEnumValue<CodedDomainExportFormat>(CodedDomainExportFormat, 
                Name, StatisticsPropertyType.FieldsWithDomains);

            // The runner receives the settings, and RunAsync is started on the QueuedTask thread
            // with the caller's cancel tracker.
            var executor = new FeatureTaskRunner(parameters);

            return QueuedTask.Run(() => executor.RunAsync(cancelTracker));
        }

        #endregion Export

        #region Import

        /// <summary>
        /// Static flag written by UpdateCanImport and read alongside CanExport.
        /// </summary>
        public static bool CanImport { get; set; }

        /// <summary>
        /// Updates the static member that determines whether 
        /// import can be enabled.
        /// </summary>
        /// <returns></returns>
        private static async Task UpdateCanImport()
        {
            try
            {
                var layerOrTable = await GetSelectedTableDataSource();

                // Import is enabled only when the source is exportable and the helper also reports
                // it as tracked.
                CanImport = ExcelExportHelper.Instance.CanExport(layerOrTable)
                    && ExcelExportHelper.Instance.IsTracked(layerOrTable);
            }
            catch (Exception e)
            {
                CanImport = false;
                SingletonHolder0275.LogException(e);
            }
        }

        /// <summary>
        /// Imports data into the top layer or table
        /// </summary>
        /// <param name="trackCancel"></param>
        /// <returns></returns>
        public static async Task Import(ICancelTracker trackCancel)
        {
            // Looks up the same top connected source used for export, then hands it to WriteTable
            // with the cancel tracker.
            var layerOrTable = await GetSelectedTableDataSource();

            ExcelExportHelper.Instance.WriteTable(layerOrTable, trackCancel);
        }

        #endregion

        #region Export settings

        /// <summary>
        /// The custom accessors keep the external subscriptions alive only while someone listens:
        /// the first add attaches them and the removal of the last listener detaches them.
        /// </summary>
        public event EventHandler StateChanged
        {
            add
            {
                // The null test runs before combining, so the subscriptions are made only on the
                // change from no listeners to one.
                EventHandler handler = _stateChangedHandler;

                if (handler == null)
                {
                    TOCSelectionChangedEvent.Subscribe(TOCSelectionChangedHandler, false);

                    MapMemberPropertiesChangedEvent
                        .Subscribe(MapMemberPropertiesChangedHandler, false);

                    // With no open project nothing is attached here; ProjectOpenedHandler attaches
                    // the handler when a project opens.
                    if (Project.Current != null)
                    {
                        PropertyChangedEventManager.
                            AddHandler(Project.Current, ProjectPropertyChangedHandler, string.Empty);
                    }

                    ProjectOpenedEvent.Subscribe(ProjectOpenedHandler, false);
                    ProjectClosedEvent.Subscribe(ProjectClosedHandler, false);

                    ExcelExportHelper.Instance.StateChanged += ExcelStateChangedHandler;
                }

                _stateChangedHandler = (EventHandler)Delegate.Combine(_stateChangedHandler, value);
            }
            remove
            {
                // Removing first and then testing for null means only the last removal triggers
                // the detach.
                _stateChangedHandler = (EventHandler)Delegate.Remove(_stateChangedHandler, value);

                if (_stateChangedHandler == null)
                {
                    TOCSelectionChangedEvent.Unsubscribe(TOCSelectionChangedHandler);
                    MapMemberPropertiesChangedEvent.Unsubscribe(MapMemberPropertiesChangedHandler);

                    if (Project.Current != null)
                    {
                        PropertyChangedEventManager.
                            RemoveHandler(Project.Current, ProjectPropertyChangedHandler, string.Empty);
                    }

                    ProjectOpenedEvent.Unsubscribe(ProjectOpenedHandler);
                    ProjectClosedEvent.Unsubscribe(ProjectClosedHandler);

                    ExcelExportHelper.Instance.StateChanged -= ExcelStateChangedHandler;
                }
            }
        }

        /// <summary>
        /// Recomputes export then import availability, and only afterwards notifies listeners, so
        /// they read both updated flags.
        /// </summary>
        private async void ExcelStateChangedHandler(object sender, EventArgs args)
        {
            await UpdateCanExport();
            await UpdateCanImport();

            RaiseStateChangedEvent();
        }

        /// <summary>
        /// Together with ProjectClosedHandler, keeps the property-change subscription tied to
        /// whichever project is currently open.
        /// </summary>
        private void ProjectOpenedHandler(ProjectEventArgs arg)
        {
            PropertyChangedEventManager.
                AddHandler(arg.Project, ProjectPropertyChangedHandler, string.Empty);
        }

        private void ProjectClosedHandler(ProjectEventArgs arg)
        {
            PropertyChangedEventManager.
                RemoveHandler(arg.Project, ProjectPropertyChangedHandler, string.Empty);
        }

        private async void ProjectPropertyChangedHandler(object sender, PropertyChangedEventArgs args)
        {
            try
            {
                // Every property except the default geodatabase path is ignored; only that change
                // re-evaluates the flags.
                if (args.PropertyName != nameof(Project.DefaultGeodatabasePath))
                {
                    return;
                }

                await UpdateCanExport();
                await UpdateCanImport();

                RaiseStateChangedEvent();
            }
            catch (Exception e)
            {
                SingletonHolder0275.LogException(e);
            }
        }

        private void RaiseStateChangedEvent()
        {
            // Copying to a local means a listener removed between the null check and the call
            // cannot null the delegate being invoked.
            EventHandler handler = _stateChangedHandler;

            if (handler == null)
            {
                return;
            }

            handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// A TOC selection change can change the top source, so both flags are recomputed before
        /// notifying.
        /// </summary>
        private async void TOCSelectionChangedHandler(MapViewEventArgs a)
        {
            await UpdateCanExport();
            await UpdateCanImport();

            RaiseStateChangedEvent();
        }

        private async void MapMemberPropertiesChangedHandler(MapMemberPropertiesChangedEventArgs args)
        {
            var mapMemberPropertiesChangedHints = args.EventHints;

            // Only events carrying the Refresh hint recompute the flags, and here the flags are
            // updated without raising StateChanged.
            if (mapMemberPropertiesChangedHints != null
                && mapMemberPropertiesChangedHints.Contains(MapMemberEventHint.Refresh))
            {
                await UpdateCanExport();
                await UpdateCanImport();
            }
        }

        #endregion

        #region Custom UI options

        [CustomizableProperty(true, IsHidden = true)]
        public bool AskAboutUI { get; set; }

        [CustomizableProperty(false)]
        public bool UseUI { get; set; }

        /// <summary>
        /// Copied into ExcelExportHelper.CodedDomainFormat on every export and also recorded in the
        /// statistics.
        /// </summary>
        [CustomizableProperty(typeof(CodedDomainExportFormat), 2)]
        public CodedDomainExportFormat CodedDomainExportFormat { get; set; }

        #endregion

        #region Excel settings

        /// <summary>
        /// Copied into ExcelExportHelper.UseExcelValidation on every export.
        /// </summary>
        [CustomizableProperty(true, IsHidden = true)]
        public bool UseExcelValidation { get; set; }

        #endregion
    }
}
