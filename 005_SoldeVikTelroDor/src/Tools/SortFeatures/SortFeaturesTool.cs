/*
 * Sorts the rows of a feature class or table by chosen attribute fields, with an optional spatial
 * order, and sends the result to an output dataset. ConstructParameters links five parameters so
 * that the output, sort fields, spatial order and id field all follow the input dataset. Update
 * handlers change the output's visibility and the spatial order choices when the parameters they
 * depend on change. Execute gathers the settings into a SortState, applies the sort order on the
 * QueuedTask thread and passes the state to a GeometryOperation. SaveParametersState and
 * LoadParametersState carry the spatial order and id field settings through the two customizable
 * properties.
 */
namespace SoldeVik.TelroDor.Tools.SortFeatures
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using ArcGIS.Core.Geometry;
    using ArcGIS.Desktop.Framework.Threading.Tasks;

    using SoldeVik.TelroDor.Core;
    using SoldeVik.TelroDor.Core.Customization_old;
    using SoldeVik.TelroDor.Enums;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Objects.Data;
    using SoldeVik.TelroDor.Parameters;
    using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Dialogs;

    #endregion

    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class SortFeaturesTool : ToolBase
    {
        public const string ToolNameToGenerateDefaultPath = "SortFeatures";

        /// <summary>
        /// Keeps the chosen spatial sort order between sessions: SaveParametersState copies it from
        /// the parameter, and LoadParametersState writes it back.
        /// </summary>
        [CustomizableProperty(typeof(SpatialSortOrder), 0)]
        public SpatialSortOrder SpatialSortOrder { get; set; }

        /// <summary>
        /// Keeps the id field settings between sessions. It is replaced only in
        /// SaveParametersState, when it is still null, and is read by ConstructParameters and
        /// LoadParametersState.
        /// </summary>
        [CustomizableProperty((object)null)]
        public IdField IdField { get; private set; }

        /// <summary>
        /// Builds the parameters in display order and registers host links, so each dependent
        /// parameter follows its hosts: the output, sort fields and id field follow the input, the
        /// spatial order also follows the sort fields, and the id field also follows the output.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            var datasetOptions = new DatasetOptions();
            // The flags are combined, so both feature classes and plain tables are accepted as
            // input.
            datasetOptions.DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table;
            var inputDatasetParameter = new SourceItemList(this.Name,
                                                           ParameterNames.InputDataset,
                                                           datasetOptions,
                                                           ParameterType.Required,
                                                           false);

            var outputDatasetParameter = new DatasetParameter(this.Name, ParameterNames.OutputDataset);
            outputDatasetParameter.AddHostParameter(inputDatasetParameter);
            // UpdateOutputDataset runs when the host input changes, which lets the output's
            // visibility follow the type of the input.
            outputDatasetParameter.AddUpdateHandler(this.UpdateOutputDataset);

            var sortFieldsParameter = new DatasetQuery<SortOrder>(this.Name,
                                                                  ParameterNames.SortFields,
                                                                  ParameterType.Required,
                                                                  ParameterDirection.Input);
            // Each selected sort field gets one of these two directions.
            sortFieldsParameter.Parameters = new[] { SortOrder.ASCENDING, SortOrder.DESCENDING };
            // OID and geometry fields are filtered out of the sort field list; ordering by shape
            // is chosen through the separate spatial order parameter.
            sortFieldsParameter.AddFilter(f => f.FieldType != FieldType.OID);
            sortFieldsParameter.AddFilter(f => f.FieldType != FieldType.Geometry);
            sortFieldsParameter.AddHostParameter(inputDatasetParameter);

            var spatialSortOrderParameter = new EnumValueParameter<SpatialSortOrder>(this.Name,
                                                                                     ParameterNames.SpatialSortOrder,
                                                                                     ParameterType.Required,
                                                                                     ParameterDirection.Input,
                                                                                     null);
            spatialSortOrderParameter.AddHostParameter(inputDatasetParameter);
            spatialSortOrderParameter.AddHostParameter(sortFieldsParameter);
            // UpdateSpatialSortOrder rebuilds the list of allowed spatial orders whenever the
            // input or the sort fields change.
            spatialSortOrderParameter.AddUpdateHandler(this.UpdateSpatialSortOrder);

            var idFieldParameter = new FieldParameter(this.Name,
                                                      ParameterNames.IdField,
                                                      ParameterType.Required,
                                                      ParameterDirection.Input);
            // Starts the add-id-field flag from the persisted IdField settings.
            idFieldParameter.AddField = this.IdField.Add;
            idFieldParameter.AddHostParameter(inputDatasetParameter);
            idFieldParameter.AddHostParameter(outputDatasetParameter);

            var parameters = new NamedItemCollection();
            parameters.Add(inputDatasetParameter);
            parameters.Add(outputDatasetParameter);
            parameters.Add(sortFieldsParameter);
            parameters.Add(spatialSortOrderParameter);
            parameters.Add(idFieldParameter);

            return parameters;
        }

        /// <summary>
        /// Checks only the input, output and id field parameters; any other parameter name falls
        /// through and returns the log unchanged.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case ParameterNames.InputDataset:
                    {
                        // A selected item that is not an IFieldSource, or no selection, adds no
                        // error here.
                        var inputDataSource = ((IDataSourceCollection2)param).Selected as IFieldSource;
                        if (inputDataSource == null)
                        {
                            break;
                        }

                        // Each check stops at the first failure, so the log gets at most one of
                        // the three input errors.
                        if (inputDataSource.ToSource()?.GetTable() == null)
                        {
                            result.AddError(Strings.UnableToOpenInputDataset, ErrorSeverity.High);
                            break;
                        }

                        var fields = inputDataSource.Fields;
                        if (fields == null || fields.Length == 0)
                        {
                            result.AddError(Strings.InputDatasetHasNoFields, ErrorSeverity.High);
                            break;
                        }

                        // A dataset whose fields all have types outside SortableTypes, for example
                        // one with only OID and geometry fields, is rejected because there is
                        // nothing to sort by.
                        if (!inputDataSource.Fields.Any(f => FieldTypeHelper.SortableTypes.Contains(f.FieldType)))
                        {
                            result.AddError(Strings.InputDatasetCannotBeSorted, ErrorSeverity.High);
                        }

                        break;
                    }
                case ParameterNames.OutputDataset:
                    {
                        var inputDatasetParameter = this.Parameters[ParameterNames.InputDataset];
                        // The output is checked against the current input parameter, so a change
                        // of input can turn a valid output invalid.
                        if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(inputDatasetParameter, param))
                        {
                            result.AddError(Strings.OutputDatasetIsInvalid, ErrorSeverity.High);
                        }

                        break;
                    }
                case ParameterNames.IdField:
                    {
                        ParameterValidator.ValidateOidFields(result, (FieldParameter)param,
                                                (IDataSourceCollection2)this.Parameters[ParameterNames.InputDataset],
                                                (IDatasetSource)this.Parameters[ParameterNames.OutputDataset],
                                                null,
                                                true);
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// The input is read from the parameters argument, while the output, sort field, spatial
        /// order and id field parameters are read from the tool's own Parameters collection.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputDataSourceParameter = (SourceItemList)parameters[ParameterNames.InputDataset];
            var inputDataSource = inputDataSourceParameter.FirstEntry;
            // Either the options flag or the parameter's own flag asks for selection only, but the
            // request is dropped when the layer has no selection, so an empty selection means the
            // whole dataset is processed.
            var useInputSelection = options?.Enabled == true || inputDataSourceParameter.UseSelection;
            if (useInputSelection && !await inputDataSourceParameter.HasSelection.GetValueAsync())
            {
                useInputSelection = false;
            }

            var outputDatasetParameter = (DatasetParameter)this.Parameters[ParameterNames.OutputDataset];
            var outputDatasetPath = outputDatasetParameter.WorkspaceName;
            var outputDatasetName = outputDatasetParameter.DatasetName;
            var outputContainer = outputDatasetParameter.DatasetFolder;

            // These statistics calls run on the QueuedTask thread, and the method waits for them
            // to finish before going on.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, this.Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, this.Name, useInputSelection);
                ParameterStatistics.SetOutputDatastoreType(outputDatasetParameter, this.Name);
            });

            var sortFieldsParameter = (DatasetQuery<SortOrder>)this.Parameters[ParameterNames.SortFields];
            var sortFieldValues = sortFieldsParameter.FieldValues;

            var spatialSortOrderParameter = (EnumValueParameter<SpatialSortOrder>)this.Parameters[ParameterNames.SpatialSortOrder];
            var spatialSortOrderValue = spatialSortOrderParameter.Value;

            var idFieldParameter = (FieldParameter)this.Parameters[ParameterNames.IdField];
            var idFieldName = idFieldParameter.Value;
            var addIdField = idFieldParameter.AddField;

            var inputRowSource = inputDataSource.ToSource();

            var sortFeaturesParameters = new SortState();
            sortFeaturesParameters.DataSource = inputRowSource;
            sortFeaturesParameters.UseSelection = useInputSelection;
            sortFeaturesParameters.Path = outputDatasetPath;
            sortFeaturesParameters.Name = outputDatasetName;
            sortFeaturesParameters.FeatureDatasetName = outputContainer;
            // Source ids are kept only when the user asked to add the field and also gave a name.
            // An empty or null name turns the flag off even if AddField is true.
            sortFeaturesParameters.KeepSourceIds = addIdField && !string.IsNullOrEmpty(idFieldName);
            sortFeaturesParameters.IdFieldName = idFieldName;

            // Pairs each field name with its direction. A missing direction becomes the default
            // SortOrder value through GetValueOrDefault. The projection is deferred and is only
            // evaluated when it is enumerated.
            var selectedFieldNames = sortFieldValues
                                         .Select(v => new KeyValuePair<string, SortOrder>(v.Item1.Name, v.Item2.GetValueOrDefault()));

            // Applies the field pairs and the spatial order to the SortState's SortCollection on
            // the QueuedTask thread, before the state is handed to the operation.
            await QueuedTask.Run(() => sortFeaturesParameters.SortCollection.ApplySortOrder(inputRowSource, selectedFieldNames, spatialSortOrderValue));

            StatisticsManager.SetValue(this.Name, StatisticsPropertyType.FieldsToSortCount, sortFieldsParameter.SelectedFields.Count());
            ParameterStatistics.SetEnumValue(spatialSortOrderParameter, this.Name, StatisticsPropertyType.SpatialSortOrder);
            StatisticsManager.SetValue(this.Name, StatisticsPropertyType.AddInputIdField, idFieldParameter.AddField);

            // These stay null for a table source, so the operation gets no geometry type and no M
            // or Z flags.
            bool? hasM = null, hasZ = null;
            GeometryType? geometryType = null;
            var featureSource = inputRowSource as FeatureSource;
            if (featureSource != null)
            {
                await QueuedTask.Run(() =>
                {
                    hasM = featureSource.HasMeasures();
                    hasZ = featureSource.GetHasZ();
                    geometryType = featureSource.GetGeometryType();
                });
            }

            // Runs last, after all of the SortState has been filled in, and honours trackCancel.
            var sortOperation = new GeometryOperation(geometryType, sortFeaturesParameters);
            sortOperation.HasM = hasM;
            sortOperation.HasZ = hasZ;
            await sortOperation.ExecuteAsync(trackCancel);
        }

        /// <summary>
        /// Shows the output parameter when there is no input yet or when the input is an
        /// IGeometryDataSource or FeatureSource2, then lets LayerSourceHelpers update the output
        /// from the input.
        /// </summary>
        private Task UpdateOutputDataset()
        {
            var inputDatasetParameter = (SourceItemList)this.Parameters[ParameterNames.InputDataset];
            var outputDatasetParameter = (DatasetParameter)this.Parameters[ParameterNames.OutputDataset];
            var inputDataSource = inputDatasetParameter.FirstEntry;

            outputDatasetParameter.IsVisible = (
                                             inputDataSource == null || inputDataSource is IGeometryDataSource || inputDataSource is FeatureSource2);
            return LayerSourceHelpers.DispatchAsync(this.Name, outputDatasetParameter, inputDatasetParameter, false, false);
        }

        /// <summary>
        /// Yields first so the rest runs after the current update has returned, then recomputes the
        /// allowed spatial orders from the sort field state.
        /// </summary>
        private async Task UpdateSpatialSortOrder()
        {
            await Task.Yield();

            var sortFieldsParameter = (DatasetQuery<SortOrder>)this.Parameters[ParameterNames.SortFields];
            var spatialSortOrderParameter = (EnumValueParameter<SpatialSortOrder>)this.Parameters[ParameterNames.SpatialSortOrder];
            var hasSortFields = !sortFieldsParameter.IsEmpty2;
            var hasGeometryField = sortFieldsParameter.IsModified;

            SpatialSortOrder[] spatialSortOrders;
            // Modified with no sort fields gives every value except zero; any sort fields give all
            // values; otherwise the list holds a single default element and the parameter is
            // disabled.
            if (!hasSortFields && hasGeometryField)
            {
                spatialSortOrders = Enum.GetValues(typeof(SpatialSortOrder)).Cast<SpatialSortOrder>().Where(v => v != 0).ToArray();
            }
            else if (hasSortFields)
            {
                spatialSortOrders = Enum.GetValues(typeof(SpatialSortOrder)).Cast<SpatialSortOrder>().ToArray();
            }
            else
            {
                spatialSortOrders = new SpatialSortOrder[1];
            }

            // The value is reset to NONE each time the list is rebuilt.
            spatialSortOrderParameter.SetValues(spatialSortOrders, SpatialSortOrder.NONE);
            spatialSortOrderParameter.Enabled = hasSortFields || hasGeometryField;
        }

        /// <summary>
        /// Runs the base save first, then copies the spatial order and id field settings into the
        /// customizable properties, creating IdField on first save.
        /// </summary>
        public override void SaveParametersState()
        {
            base.SaveParametersState();

            var spatialSortOrderParameter = (EnumValueParameter<SpatialSortOrder>)this.Parameters[ParameterNames.SpatialSortOrder];
            this.SpatialSortOrder = spatialSortOrderParameter.Value;

            if (this.IdField == null)
            {
                this.IdField = new IdField();
            }

            var idFieldParameter = (FieldParameter)this.Parameters[ParameterNames.IdField];
            this.IdField.Add = idFieldParameter.AddField;
            this.IdField.FieldName = idFieldParameter.Value;
        }

        /// <summary>
        /// Runs the base load first, then copies the persisted spatial order and id field settings
        /// back into their parameters, reversing SaveParametersState.
        /// </summary>
        public override void LoadParametersState()
        {
            base.LoadParametersState();

            var spatialSortOrderParameter = (EnumValueParameter<SpatialSortOrder>)this.Parameters[ParameterNames.SpatialSortOrder];
            spatialSortOrderParameter.Value = this.SpatialSortOrder;

            var idFieldParameter = (FieldParameter)this.Parameters[ParameterNames.IdField];
            idFieldParameter.AddField = this.IdField.Add;
            idFieldParameter.Value = this.IdField.FieldName;
        }

        /// <summary>
        /// Defines names of parameters of the tool.
        /// </summary>
        public static class ParameterNames
        {
            /// <summary>
            /// These names are the keys for every lookup in Parameters, so a rename must keep each
            /// key matched with the name passed to its parameter's constructor.
            /// </summary>
            public const string InputDataset = "in_dataset";

            public const string OutputDataset = "out_dataset";

            public const string SortFields = "sort_fields";

            public const string SpatialSortOrder = "spatial_sort_order";

            public const string IdField = "id_field_name";
        }
    }
}
