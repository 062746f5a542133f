/*
 * Splits the multipart features of one input feature class into single-part features and writes
 * them to a new output feature class. ConstructParameters builds the input, output, split-method
 * and ID-field parameters and links the last three to the input as host, with update handlers that
 * refresh the output dataset and the offered split methods. Execute reads those parameters,
 * records statistics on the queued thread, works out the output geometry type and Z flag, and
 * hands everything to SplitMultipartTask. SaveParametersState and LoadParametersState copy the
 * split method and ID-field settings to and from the customizable state properties.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Editing;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using GeometryType = ArcGIS.Core.Geometry.GeometryType;

using SoldeVik.TelroDor.Internal;
namespace SoldeVik.TelroDor.Tools.SplitMultipartShapes
{
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class Multipart2SinglepartTool : ToolBase
    {
        #region Constants
        public const string ToolNameToGenerateDefaultPath = "SplitMultipartShapes";
        #endregion

        #region Parameters
        /// <summary>
        /// Each accessor looks up by key the parameter created in ConstructParameters and casts it,
        /// so key and type must match what ConstructParameters registers or the cast throws.
        /// </summary>
        public Internal.SourceItemList InputFeaturesParameter => (Internal.SourceItemList)Parameters[ParameterNames.InputFeatures];

        public Internal.OutputFeatureClassParameter OutputFeaturesParameter => (Internal.OutputFeatureClassParameter)Parameters[ParameterNames.OutputFeatures];

        public Internal.EnumValueParameter<SplitMultipartMethod> SplitMethodParameter => (Internal.EnumValueParameter<SplitMultipartMethod>)Parameters[ParameterNames.SplitMethod];

        public Internal.FieldParameter IdFieldParameter => (Internal.FieldParameter)Parameters[ParameterNames.IdField];
        #endregion

        #region Private methods


        /// <summary>
        /// Update handler of the output parameter: delegates to LayerSourceHelpers.DispatchAsync
        /// with this tool's name and the output and input parameters, so the output dataset is
        /// re-derived from the current input.
        /// </summary>
        private Task UpdateOutputDataset()
        {
            return LayerSourceHelpers.DispatchAsync(Name,
                                 OutputFeaturesParameter,
                                 InputFeaturesParameter,
                                 false,
                                 false);
        }

        private Task UpdateSplitMethodParameter()
        {
            
            // Splitting into parts is always offered; components are added only when the first
            // input entry is not a multipoint, so a multipoint input gets a one-item list.
            var splitMethods = new List<SplitMultipartMethod>
            {
                SplitMultipartMethod.SPLIT_INTO_PARTS
            };
            if (InputFeaturesParameter.FirstEntry.ToFeatureSource().GetGeometryType().ToGeometryType() != SoldeVik.TelroDor.Objects.Geometry.GeometryType.Multipoint)
                splitMethods.Add(SplitMultipartMethod.SPLIT_INTO_COMPONENTS);

            // The default passed here matches the initial value set in ConstructParameters, so
            // refreshing the list falls back to splitting into parts.
            SplitMethodParameter.SetValues(splitMethods.ToArray(), SplitMultipartMethod.SPLIT_INTO_PARTS);

            // The work is synchronous; a completed task is returned only to fit the update-handler
            // signature.
            return Task.CompletedTask;
        }
        #endregion

        #region ToolBase methods

        public override Internal.IParameterCollection ConstructParameters()
        {
            // Required input, restricted to feature-class datasets.
            var inputParameter = new Internal.SourceItemList(Name, ParameterNames.InputFeatures, new Internal.DatasetOptions { DatasetType = XtDatasetType.FeatureClass }, ParameterType.Required, false);

            var outputParameter = new Internal.OutputFeatureClassParameter(Name, ParameterNames.OutputFeatures, ParameterType.Required);
            // The output takes the input as host and gets UpdateOutputDataset as its update
            // handler.
            outputParameter.AddHostParameter(inputParameter);
            outputParameter.AddUpdateHandler(UpdateOutputDataset);

            var splitMethodParameter = new Internal.EnumValueParameter<SplitMultipartMethod>(Name, ParameterNames.SplitMethod, ParameterType.Required, ParameterDirection.Input, null) { Value = SplitMultipartMethod.SPLIT_INTO_PARTS };
            // Hosted by the input so that UpdateSplitMethodParameter can rebuild the allowed
            // methods from the input's geometry type.
            splitMethodParameter.AddHostParameter(inputParameter);
            splitMethodParameter.AddUpdateHandler(UpdateSplitMethodParameter);

            var idFieldParameter = new Internal.FieldParameter(Name, ParameterNames.IdField, ParameterType.Optional, ParameterDirection.Input);
            // Optional ID field, hosted by both input and output, so it is tied to both feature
            // classes.
            idFieldParameter.AddHostParameter(inputParameter);
            idFieldParameter.AddHostParameter(outputParameter);

            return new Internal.NamedItemCollection { inputParameter, outputParameter, splitMethodParameter, idFieldParameter };
        }

        public override async Task Execute(Internal.IParameterCollection parameters,
            Core.ICancelTracker trackCancel = null,
            Internal.OptionSet options = null,
            IToolMessages messages = null)
        {
            var inputDataSourceParameter = InputFeaturesParameter;
            var inputDataSource = inputDataSourceParameter.FirstEntry;
            // Selection is used only if the input actually has one and either the options are
            // enabled or the parameter asks for it; for example, options null, UseSelection true
            // but no selection gives false.
            var useSelection = (options != null && options.Enabled
                             || inputDataSourceParameter.UseSelection)
                             && await inputDataSourceParameter.HasSelection.GetValueAsync();

            var outputFeatureClassParameter = OutputFeaturesParameter;

            // QueuedTask.Run executes on the ArcGIS Pro main CIM thread, which the statistics
            // calls that read dataset properties need.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParameter, Name, useSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            // Workspace, optional feature dataset and dataset name together locate the new output
            // feature class.
            var path = outputFeatureClassParameter.Workspace;
            var featureDataset = outputFeatureClassParameter.FeatureDatasetName;
            var name = outputFeatureClassParameter.DatasetName;

            var idFieldParameter = IdFieldParameter;
            var idFieldString = idFieldParameter.Value;
            // The source ID is appended only when the parameter is enabled and has a non-empty
            // name; a name left in a disabled parameter is ignored.
            var appendId = idFieldParameter.Enabled && !string.IsNullOrEmpty(idFieldString);

            StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, appendId);
            var method = SplitMethodParameter.Value;
            StatisticsManager.SetValue(Name, StatisticsPropertyType.Method, method);

            var inputFeatureSource = inputDataSource.ToFeatureSource();
            var splitParameters = new Internal.SplitMultipartParameters
            {
                FeatureSource = inputFeatureSource,
                UseSelection = useSelection,
                WorkspacePath = path,
                FeatureDatasetName = featureDataset,
                Name = name,
                SplitMethod = method,
                AddSourceIdField = appendId,
                SourceIdFieldName = idFieldString
            };

            var hasZ = false;
            var outputGeometryType = GeometryType.Unknown;
            // hasZ and outputGeometryType are assigned inside the lambda and read only after the
            // await completes.
            await QueuedTask.Run(() =>
            {
                hasZ = inputFeatureSource.GetHasZ();
                var geometryType = inputFeatureSource.GetGeometryType();
                // A multipoint's single parts are points, so Multipoint maps to Point; every other
                // type, such as Polygon or Polyline, is kept.
                outputGeometryType = geometryType == GeometryType.Multipoint ? GeometryType.Point : geometryType;
            });

            var task = new Internal.SplitMultipartTask(outputGeometryType, splitParameters)
            {
                HasZ = hasZ
            };
            // Only CodedException is turned into a tool error message; any other exception
            // propagates to the caller.
            try
            {
                await task.ExecuteAsync(trackCancel);
            }
            catch (Internal.CodedException exception)
            {
                messages.AddError(exception.Message);
            }
        }

        protected override async Task<Internal.IMessageLog> ValidateParameterInternal(Internal.IMessageLog result, Internal.IParameter param)
        {
            var name = param.Name;
            switch (name)
            {
                case ParameterNames.OutputFeatures:
                    // Adds a high-severity error when LayerSourceHelpers reports the output as
                    // incompatible with the input source.
                    if (!await LayerSourceHelpers.AreSourcesCompatibleAsync(InputFeaturesParameter, param))
                        result.AddError(Internal.OutputFeatureClassParameter.OutputPathDerivedFromSelectionNotYetSupported, Internal.ErrorSeverity.High);
                    break;
                case ParameterNames.IdField:
                    // ID-field checks are delegated to ParameterValidator with both the input and
                    // output parameters.
                    ParameterValidator.ValidateOidFields(result, (Internal.FieldParameter)param, InputFeaturesParameter, OutputFeaturesParameter, null, true);
                    break;
                default:
                    // Other parameters need no checks here and return the log unchanged.
                    return result;                    
            }
            return result;
        }

        public override void SaveParametersState()
        {
            // Base state is saved first, then the split method and ID-field settings are copied
            // into the state properties.
            base.SaveParametersState();
            var splitMethodParameter = (Internal.EnumValueParameter<SplitMultipartMethod>)Parameters[ParameterNames.SplitMethod];
            SplitMethod = splitMethodParameter.Value;
            // IdField has a private setter and can still be null on first save, so it is created
            // here before its members are set.
            if (IdField == null)
                IdField = new IdField();

            var idFieldParameter = (Internal.FieldParameter)Parameters[ParameterNames.IdField];
            IdField.Add = idFieldParameter.Enabled;
            IdField.FieldName = idFieldParameter.Value;
        }

        public override void LoadParametersState()
        {
            base.LoadParametersState();
            // Restores the values written by SaveParametersState; IdField must already be set,
            // either by a prior save or by customization, because its members are read without a
            // null check.
            SplitMethodParameter.Value = SplitMethod;
            var idFieldParameter = (Internal.FieldParameter)Parameters[ParameterNames.IdField];
            idFieldParameter.Enabled = IdField.Add;
            idFieldParameter.Value = IdField.FieldName;
        }
        #region State properties

        /// <summary>
        /// Corresponds to Parameter <see cref="SplitMethodParameter"/>.
        /// </summary>
        [CustomizableProperty(typeof(SplitMultipartMethod), 0)]
        public SplitMultipartMethod SplitMethod { get; set; }

        /// <summary>
        /// Corresponds to Parameter <see cref="IdFieldParameter"/>.
        /// </summary>
        [CustomizableProperty(default(object))]
        public IdField IdField { get; private set; }
        #endregion
        #endregion

        /// <summary>
        /// Keys shared by the parameter accessors, ConstructParameters, SaveParametersState,
        /// LoadParametersState and the validation switch, so changing one value changes every
        /// lookup.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = "in_features";
            public const string OutputFeatures = "out_features";
            public const string SplitMethod = "method";

            public const string IdField = "id_field_name";
        }
    }
}
