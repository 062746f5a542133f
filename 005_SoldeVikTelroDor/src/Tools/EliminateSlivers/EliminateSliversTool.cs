/*
 * Builds, checks and runs a geoprocessing tool that configures a sliver operation on one polygon
 * feature class and writes the result to a new output feature class. ConstructParameters creates
 * the parameters and links each one to the parameters it depends on, with update handlers for the
 * output, measurement spatial reference and area units. ValidateParameterInternal sends each
 * parameter by name to its check. Execute reads every value, converts the area limit into the
 * measurement spatial reference's units, records usage statistics and passes a SliverOptions
 * object to SliverOperation. SaveParametersState and LoadParametersState copy values between the
 * live parameters and the customizable properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Core.Customization_old;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.Tools.EliminateSlivers
{
    /// <summary>
    /// Hidden customizable component; the properties below hold the saved parameter state that
    /// LoadParametersState writes back into the parameters.
    /// </summary>
    [Customizable(CustomizableAttribute.CustomizationGroup.Components, IsHidden = true)]
    public sealed class EliminateSliversTool : ToolBase
    {
        /// <summary>
        /// Stays null until SaveParametersState first creates it; while null, LoadParametersState
        /// leaves the area and shape factor parameters as they are.
        /// </summary>
        [CustomizableProperty(null)]
        public SelectionCriteriaConfig SelectionCriteria { get; set; }

        /// <summary>
        /// Unlike the grouped settings, this value is always written back to modification_type on
        /// load, so an unset value restores enum value 0, the declared default.
        /// </summary>
        [CustomizableProperty(typeof(SliverModificationType), 0)]
        public SliverModificationType SliverModification { get; set; }

        [CustomizableProperty(null)]
        public IdFieldConfig IdField { get; set; }

        [CustomizableProperty(null)]
        public OriginFieldConfig OriginField { get; set; }

        /// <summary>
        /// Only three parameter names have constants; the rest are looked up by string literals
        /// that must match the names given in ConstructParameters exactly, or the casts and lookups
        /// fail.
        /// </summary>
        public static class ParameterNames
        {
            public const string InputFeatures = @"in_features";
            public const string OutputFeatures = @"out_feature_class";
            public const string IdFieldName = @"id_field_name";
        }

        public sealed class SelectionCriteriaConfig
        {
            [CustomizableProperty(typeof(ShapeFactorType), 0)]
            public ShapeFactorType ShapeFactor { get; set; }

            /// <summary>
            /// Defaults to 1, the top of the 0 to 1 range that ConstructParameters sets on
            /// sliver_max_size and SaveParametersState also stores when that parameter has no
            /// value.
            /// </summary>
            [CustomizableProperty(1d)]
            public double MaxShapeFactor { get; set; }

            /// <summary>
            /// 0 is also what SaveParametersState stores when max_area has no value; Execute only
            /// converts the limit when it is above 0.
            /// </summary>
            [CustomizableProperty(0d)]
            public double MaxArea { get; set; }

            [CustomizableProperty(typeof(XtAreaUnits), 9)]
            public XtAreaUnits MaxAreaUnits { get; set; }
        }

        /// <summary>
        /// Saved add flag and field name of the id_field_name parameter; OriginFieldConfig plays
        /// the same role for origin_field_name.
        /// </summary>
        public sealed class IdFieldConfig
        {
            [CustomizableProperty(true)]
            public bool Add { get; set; }

            [CustomizableProperty(@"ORIG_OID")]
            public string FieldName { get; set; }
        }

        public sealed class OriginFieldConfig
        {
            [CustomizableProperty(true)]
            public bool Add { get; set; }

            [CustomizableProperty(@"Origin")]
            public string FieldName { get; set; }
        }

        /// <summary>
        /// Creates the nine parameters and declares which ones depend on which, so that update
        /// handlers and validation can react to changes in their hosts.
        /// </summary>
        public override IParameterCollection ConstructParameters()
        {
            var inputDatasetOptions = new DatasetOptions();
            inputDatasetOptions.DatasetType = XtDatasetType.FeatureClass;
            inputDatasetOptions.GeometryTypes = new[] { Objects.Geometry.GeometryType.Polygon };
            // Accepts only feature classes with polygon geometry, and exactly one required source
            // list.
            var inputFeaturesParameter = new SourceItemList(Name, ParameterNames.InputFeatures, inputDatasetOptions, ParameterType.Required, false);

            var outputFeatureClassParameter = new OutputFeatureClassParameter(Name, @"out_feature_class", ParameterType.Required);
            // The output depends on the input, and UpdateOutputFeatureClass is registered to
            // refresh it from the input.
            outputFeatureClassParameter.AddHostParameter(inputFeaturesParameter);
            outputFeatureClassParameter.AddUpdateHandler(UpdateOutputFeatureClass);

            var shapeFactorTypeParameter = new EnumValueParameter<ShapeFactorType>(Name, @"sliver_type", ParameterType.Required, ParameterDirection.Input, null);

            // Shape factor limit is a fraction from 0 to 1 in steps of 0.01;
            // ValidateShapeFactorMax checks values against these same bounds.
            var shapeFactorMaxParameter = new DoubleValueParameter(Name, @"sliver_max_size", ParameterType.Required, ParameterDirection.Input);
            shapeFactorMaxParameter.Minimum = 0d;
            shapeFactorMaxParameter.Maximum = 1d;
            shapeFactorMaxParameter.Interval = 0.01;

            // Optional; its fallback and enabled state are set from the input's spatial reference
            // by UpdateMeasurementSpatialReference.
            var measurementSpatialReferenceParameter = new SpatialReferenceParameter(Name, @"measurement_spatial_reference", ParameterType.Optional, ParameterDirection.Input);
            measurementSpatialReferenceParameter.AddHostParameter(inputFeaturesParameter);
            measurementSpatialReferenceParameter.AddUpdateHandler(UpdateMeasurementSpatialReference);

            // Area limit depends on both the input and the measurement spatial reference, so
            // UpdateMaxArea can change the offered units when either changes.
            var maxAreaParameter = new NumericParameter(Name, @"max_area", ParameterType.Optional, ParameterDirection.Input);
            maxAreaParameter.Minimum = 0d;
            maxAreaParameter.AvailableUnits = UnitCatalog.DefaultAreaUnits;
            maxAreaParameter.AddHostParameter(inputFeaturesParameter);
            maxAreaParameter.AddHostParameter(measurementSpatialReferenceParameter);
            maxAreaParameter.AddUpdateHandler(UpdateMaxArea);

            var sliverModificationType = new EnumValueParameter<SliverModificationType>(@"modification_type" == null ? null : Name, @"modification_type", ParameterType.Required, ParameterDirection.Input, null);

            // The id field name is checked against the input fields and the output, via the hosts
            // added here.
            var idFieldNameParameter = new FieldParameter(Name, ParameterNames.IdFieldName, ParameterType.Optional, ParameterDirection.Input);
            idFieldNameParameter.AddHostParameter(inputFeaturesParameter);
            idFieldNameParameter.AddHostParameter(outputFeatureClassParameter);

            var originFieldNameParameter = new FieldParameter(Name, "origin_field_name", ParameterType.Optional, ParameterDirection.Input);
            // The origin field holds text, matching the String descriptor that ValidateIdFieldName
            // passes for it.
            originFieldNameParameter.FieldType = FieldType.String;
            originFieldNameParameter.AddHostParameter(inputFeaturesParameter);
            originFieldNameParameter.AddHostParameter(outputFeatureClassParameter);
            originFieldNameParameter.AddHostParameter(sliverModificationType);
            // Id and origin field parameters host each other, because each one's validation builds
            // a descriptor from the other's planned field.
            idFieldNameParameter.AddHostParameter(originFieldNameParameter);
            originFieldNameParameter.AddHostParameter(idFieldNameParameter);

            return new NamedItemCollection
            {
                inputFeaturesParameter,
                outputFeatureClassParameter,
                shapeFactorTypeParameter,
                shapeFactorMaxParameter,
                measurementSpatialReferenceParameter,
                maxAreaParameter,
                sliverModificationType,
                idFieldNameParameter,
                originFieldNameParameter,
            };
        }

        /// <summary>
        /// Routes a parameter to its check by name; parameters without a case pass with no added
        /// messages, and the same log is returned.
        /// </summary>
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            switch (param.Name)
            {
                case ParameterNames.OutputFeatures:
                    await ValidateOutputDataset(result, (OutputFeatureClassParameter)param, Parameters);
                    break;
                case ParameterNames.IdFieldName:
                    ValidateIdFieldName(result, (FieldParameter)param, Parameters);
                    break;
                case "origin_field_name":
                    ValidateOriginFieldName(result, (FieldParameter)param, Parameters);
                    break;
                case "sliver_max_size":
                    await ValidateShapeFactorMax(result, (DoubleValueParameter)param, Parameters);
                    break;
                case "max_area":
                    await ValidateMaxArea(result, (NumericParameter)param, Parameters);
                    break;
            }
            return result;
        }
        /// <summary>
        /// Adds an error when the layer helper reports the input and output sources as not
        /// compatible.
        /// </summary>
        private static async Task<IMessageLog> ValidateOutputDataset(IMessageLog result, IDatasetSource outputFeatureClassParameter, IParameterCollection parameters)
        {
            bool isValidOutput = await LayerSourceHelpers.AreSourcesCompatibleAsync(parameters[@"in_features"], (IParameter)outputFeatureClassParameter);
            if (!isValidOutput)
            {
                result.AddError(Properties.Resources.EliminateSlivers_Validation_Error_OutputSameAsInput, ErrorSeverity.Unspecified);
            }
            return result;
        }
        /// <summary>
        /// Validates the id field against input and output; when an origin field will be added, its
        /// planned String descriptor is passed too so both new fields are checked together.
        /// </summary>
        private static void ValidateIdFieldName(IMessageLog result, FieldParameter idFieldNameParameter, IParameterCollection parameters)
        {
            var inputFeaturesParameter = (IDataSourceCollection2)parameters[@"in_features"];
            var outputFeatureClassParameter = (IDatasetSource)parameters[@"out_feature_class"];
            var originFieldNameParameter = (FieldParameter)parameters["origin_field_name"];
            FieldDescriptor[] fieldDescriptors = null;
            // Descriptor is sent only when the origin field is both enabled and named; otherwise
            // null goes to the validator.
            if (originFieldNameParameter.AddField && !originFieldNameParameter.IsEmpty2)
            {
                fieldDescriptors = new[]
                {
                    new FieldDescriptor
                    {
                        Name = originFieldNameParameter.Value,
                        Type = FieldType.String
                    }
                };
            }
            ParameterValidator.ValidateFeatureFields(result, idFieldNameParameter, inputFeaturesParameter, outputFeatureClassParameter, fieldDescriptors, false);
        }
        /// <summary>
        /// Mirror of ValidateIdFieldName for the origin field, passing the planned Integer id field
        /// as the extra descriptor and true instead of false as the last argument.
        /// </summary>
        private static void ValidateOriginFieldName(IMessageLog result, FieldParameter originFieldNameParameter, IParameterCollection parameters)
        {
            // Nothing is checked when no origin field will be added.
            if (!originFieldNameParameter.AddField || originFieldNameParameter.IsEmpty2)
                return;
            var originModificationType = ((EnumValueParameter<SliverModificationType>)parameters["modification_type"]).Value;
            if (originModificationType == SliverModificationType.MERGE_BY_AREA && originFieldNameParameter.IsEmpty2)
            {
                result.AddError(Properties.Resources.EliminateSlivers_Validation_Error_PercentageAreaOriginOrNoIdField, ErrorSeverity.Unspecified);
                return;
            }
            var inputFeaturesParameter = (IDataSourceCollection2)parameters[@"in_features"];
            var outputFeatureClassParameter = (IDatasetSource)parameters[@"out_feature_class"];
            var idFieldNameParameter = (FieldParameter)parameters["id_field_name"];
            FieldDescriptor[] fieldDescriptors = null;
            // Id field descriptor is included only when adding is enabled and a name is set.
            if (idFieldNameParameter.AddField && !idFieldNameParameter.IsEmpty2)
            {
                fieldDescriptors = new[]
                {
                    new FieldDescriptor
                    {
                        Name = idFieldNameParameter.Value,
                        Type = FieldType.Integer
                    }
                };
            }
            ParameterValidator.ValidateFeatureFields(result, originFieldNameParameter, inputFeaturesParameter, outputFeatureClassParameter, fieldDescriptors, true);
        }
        /// <summary>
        /// A null value counts as 0, which lies inside the range; bounds are inclusive, so 1.0
        /// passes while 1.01 raises an error.
        /// </summary>
        private static Task<IMessageLog> ValidateShapeFactorMax(IMessageLog result, IRangeParameter shapeFactorMaxParameter, IParameterCollection parameters)
        {
            var maxFactor = shapeFactorMaxParameter.Value.GetValueOrDefault();
            if (maxFactor > shapeFactorMaxParameter.Maximum || maxFactor < shapeFactorMaxParameter.Minimum)
                result.AddError(Properties.Resources.EliminateSlivers_Validation_Error_ShapeFactorOutOfRange, ErrorSeverity.Unspecified);
            return Task.FromResult(result);
        }
        /// <summary>
        /// Adds only a warning, never an error, and only when the measurement spatial reference is
        /// geographic and a positive area limit is set; a null limit compares false and adds
        /// nothing.
        /// </summary>
        private static Task<IMessageLog> ValidateMaxArea(IMessageLog result, NumericParameter maxAreaParameter, IParameterCollection parameters)
        {
            var measurementSpatialReferenceParameter =
                (SpatialReferenceParameter)parameters[@"measurement_spatial_reference"];
            var spatialReference = EnvelopeExtractor.Unwrap<SpatialReference>(measurementSpatialReferenceParameter.SpatialReference);
            if (spatialReference != null && spatialReference.IsGeographic)
            {
                if (maxAreaParameter.Value > 0d)
                {
                    // Message depends on whether the spatial reference came from the input as
                    // fallback or was chosen explicitly.
                    result.AddWarning(measurementSpatialReferenceParameter.UsesFallbackSpatialReference
                        ? Properties.Resources.EliminateSlivers_Validation_Warning_InputSpatialReferenceGeographic
                        : Properties.Resources.EliminateSlivers_Validation_Warning_MetersProjection, WarningLevel.Unspecified);
                }
            }
            return Task.FromResult(result);
        }

        /// <summary>
        /// Collects all parameter values, records statistics, then builds and runs the sliver
        /// operation; the input's first entry is the only source used.
        /// </summary>
        public override async Task Execute(IParameterCollection parameters, ICancelTracker cancelTracker = null, OptionSet options = null, IToolMessages messages = null)
        {
            var inputFeaturesParameter = (SourceItemList)parameters[ParameterNames.InputFeatures];
            IDataSource inputDataSource = inputFeaturesParameter.FirstEntry;
            // Selection is requested either by enabled options or by the parameter's own flag, but
            // the next step keeps it only when the input actually has a selection.
            bool useInputSelection = (options != null && options.Enabled) || inputFeaturesParameter.UseSelection;
            if (useInputSelection)
            {
                useInputSelection = await inputFeaturesParameter.HasSelection.GetValueAsync();
            }

            var outputFeatureClassParameter = (OutputFeatureClassParameter)parameters[ParameterNames.OutputFeatures];
            string outputWorkspace = outputFeatureClassParameter.Workspace;
            string outputFeatureDataset = outputFeatureClassParameter.FeatureDatasetName;
            string outputName = outputFeatureClassParameter.DatasetName;

            var shapeFactorTypeParameter = (EnumValueParameter<ShapeFactorType>)parameters[@"sliver_type"];
            ShapeFactorType shapeFactor = shapeFactorTypeParameter.Value;
            var shapeFactorMaxParameter = (DoubleValueParameter)parameters[@"sliver_max_size"];
            // A null shape factor limit becomes 0 here.
            double shapeFactorMax = shapeFactorMaxParameter.Value.GetValueOrDefault();

            var measurementSpatialReferenceParameter = (SpatialReferenceParameter)Parameters[@"measurement_spatial_reference"];
            SpatialReference measurementSpatialReference = EnvelopeExtractor.Unwrap<SpatialReference>(measurementSpatialReferenceParameter.SpatialReference);
            // Classifies the measurement spatial reference for statistics: projected wins, then
            // geographic, and a null or other reference is Unknown.
            SpatialReferenceType spatialRefType = measurementSpatialReference?.IsProjected == true
                ? SpatialReferenceType.Projected
                : measurementSpatialReference?.IsGeographic == true
                    ? SpatialReferenceType.Geographic
                    : SpatialReferenceType.Unknown;

            var maxAreaParameter = (NumericParameter)parameters[@"max_area"];
            double? maxArea = maxAreaParameter.Value;
            // The limit is converted only when it is positive and the measurement spatial
            // reference is projected; otherwise the entered value is passed on unchanged, and null
            // stays null.
            if (maxArea > 0d && measurementSpatialReference?.IsProjected == true)
            {
                // Divides by the factor that one unit gives under the conversion: if that call
                // returns 10000, a limit of 2 becomes 0.0002.
                maxArea = maxArea.Value / 1d.ConvertArea(measurementSpatialReference, maxAreaParameter.AreaUnits);
            }

            var sliverModificationType = (EnumValueParameter<SliverModificationType>)parameters[@"modification_type"];
            SliverModificationType sliverModification = sliverModificationType.Value;

            var idFieldNameParameter = (FieldParameter)parameters[ParameterNames.IdFieldName];
            string idFieldName = idFieldNameParameter.Value;
            // An id field is added only when the add flag is set and a non-empty name is given;
            // the origin field follows the same rule.
            bool addIdField = idFieldNameParameter.AddField && !string.IsNullOrEmpty(idFieldName);

            var originFieldNameParameter = (FieldParameter)parameters["origin_field_name"];
            string originFieldName = originFieldNameParameter.Value;
            bool addOriginField = originFieldNameParameter.AddField && !string.IsNullOrEmpty(originFieldName);

            // Records usage statistics; the numeric values are recorded alongside 1 and 0, the
            // same defaults declared on the customizable properties.
            ParameterStatistics.SetEnumValue(sliverModificationType, Name, StatisticsPropertyType.SliverModification);
            ParameterStatistics.SetEnumValue(shapeFactorTypeParameter, Name, StatisticsPropertyType.ShapeFactor);
            ParameterStatistics.SetValuePosition(Name, shapeFactorMax, 1d, StatisticsPropertyType.ShapeFactorMaxValue);
            // Records the converted limit, with null recorded as 0.
            ParameterStatistics.SetValuePosition(Name, maxArea.GetValueOrDefault(), 0d, StatisticsPropertyType.SliverMaxArea);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.SliverMaxAreaUnits, maxAreaParameter.AreaUnits);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.MeasurementSpatialReferenceType, spatialRefType);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.MeasurementSpatialReferenceAsInput, measurementSpatialReferenceParameter.UsesFallbackSpatialReference);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.AddInputIdField, addIdField);
            StatisticsManager.SetValue(Name, StatisticsPropertyType.AddOriginField, addOriginField);

            // Input and output store types and row counts are read inside QueuedTask.Run, the
            // ArcGIS Pro worker task used for data access.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputFeaturesParameter, Name);
                ParameterStatistics.SetInputRowsCount(inputFeaturesParameter, Name, useInputSelection);
                ParameterStatistics.SetOutputDatastoreType(outputFeatureClassParameter, Name);
            });

            FeatureSource inputFeatureSource = inputDataSource.ToFeatureSource();
            // The shape factor limit is passed as SnapDistance, the converted area limit as
            // Tolerance and the origin field flag as PreserveOriginal; MinimumWidth is fixed at 0.
            var sliverOptions = new SliverOptions
            {
                FeatureSource = inputFeatureSource,
                UseSelection = useInputSelection,
                WorkspacePath = outputWorkspace,
                FeatureDatasetName = outputFeatureDataset,
                Name = outputName,
                ShapeFactor = shapeFactor,
                MinimumWidth = 0d,
                SnapDistance = shapeFactorMax,
                OutputSpatialReference = measurementSpatialReference,
                Tolerance = maxArea,
                ModificationType = sliverModification,
                AddSourceIdField = addIdField,
                SourceIdFieldName = idFieldName,
                PreserveOriginal = addOriginField,
                OriginFieldName = originFieldName,
            };
            var operation = new SliverOperation(sliverOptions);
            // Input validity is tested on the worker task by whether the feature source yields a
            // table, before the operation runs.
            operation.HasValidInput = await QueuedTask.Run(() => inputFeatureSource.GetTable() != null);
            await operation.ExecuteAsync(cancelTracker);
        }

        /// <summary>
        /// Copies current parameter values into the customizable properties, creating each config
        /// object on first save.
        /// </summary>
        public override void SaveParametersState()
        {
            if (SelectionCriteria == null)
            {
                SelectionCriteria = new SelectionCriteriaConfig();
            }
            var maxAreaParameter = (NumericParameter)Parameters[@"max_area"];
            SelectionCriteria.MaxArea = maxAreaParameter.Value.GetValueOrDefault();
            SelectionCriteria.MaxAreaUnits = maxAreaParameter.AreaUnits;
            var shapeFactorType = (EnumValueParameter<ShapeFactorType>)Parameters[@"sliver_type"];
            SelectionCriteria.ShapeFactor = shapeFactorType.Value;
            var shapeFactorMaxParameter = (DoubleValueParameter)Parameters[@"sliver_max_size"];
            // A null shape factor limit is saved as 1, and a null area limit above as 0.
            SelectionCriteria.MaxShapeFactor = shapeFactorMaxParameter.Value ?? 1d;
            var sliverModificationType = (EnumValueParameter<SliverModificationType>)Parameters[@"modification_type"];
            SliverModification = sliverModificationType.Value;

            if (IdField == null)
            {
                IdField = new IdFieldConfig();
            }
            var idFieldNameParameter = (FieldParameter)Parameters[ParameterNames.IdFieldName];
            IdField.Add = idFieldNameParameter.AddField;
            IdField.FieldName = idFieldNameParameter.Value;

            if (OriginField == null)
            {
                OriginField = new OriginFieldConfig();
            }
            var originFieldNameParameter = (FieldParameter)Parameters["origin_field_name"];
            OriginField.Add = originFieldNameParameter.AddField;
            OriginField.FieldName = originFieldNameParameter.Value;
        }

        /// <summary>
        /// Restores saved values into the parameters; each group is restored only when its config
        /// object exists, so unsaved groups keep their current values.
        /// </summary>
        public override void LoadParametersState()
        {
            _ = Parameters;
            if (SelectionCriteria != null)
            {
                var maxAreaParameter = (NumericParameter)Parameters[@"max_area"];
                maxAreaParameter.Value = SelectionCriteria.MaxArea;
                maxAreaParameter.AreaUnits = SelectionCriteria.MaxAreaUnits;
                ((EnumValueParameter<ShapeFactorType>)Parameters[@"sliver_type"]).Value = SelectionCriteria.ShapeFactor;
                ((DoubleValueParameter)Parameters[@"sliver_max_size"]).Value = SelectionCriteria.MaxShapeFactor;
            }
            ((EnumValueParameter<SliverModificationType>)Parameters[@"modification_type"]).Value = SliverModification;
            if (IdField != null)
            {
                var idFieldNameParameter = (FieldParameter)Parameters[ParameterNames.IdFieldName];
                idFieldNameParameter.AddField = IdField.Add;
                idFieldNameParameter.Value = IdField.FieldName;
            }
            if (OriginField != null)
            {
                var originFieldNameParameter = (FieldParameter)Parameters["origin_field_name"];
                originFieldNameParameter.AddField = OriginField.Add;
                originFieldNameParameter.Value = OriginField.FieldName;
            }
        }

        /// <summary>
        /// Refreshes the output from the input through the layer helper; registered as the output
        /// parameter's update handler.
        /// </summary>
        private async Task UpdateOutputFeatureClass()
        {
            var inputFeaturesParameter = (SourceItemList)Parameters[ParameterNames.InputFeatures];
            var outputFeatureClassParameter = (OutputFeatureClassParameter)Parameters[ParameterNames.OutputFeatures];
            await LayerSourceHelpers.DispatchAsync(Name, outputFeatureClassParameter, inputFeaturesParameter, false, false);
        }

        /// <summary>
        /// Sets the measurement spatial reference's fallback to the input's spatial reference, or
        /// null when the input has none.
        /// </summary>
        private Task UpdateMeasurementSpatialReference()
        {
            var inputFeaturesParameter = (SourceItemList)Parameters[ParameterNames.InputFeatures];
            var measurementSpatialReference = (SpatialReferenceParameter)Parameters[@"measurement_spatial_reference"];
            SpatialReference spatialReference = inputFeaturesParameter.GetSpatialReference();
            measurementSpatialReference.FallbackSpatialReference = (spatialReference == null ? null : Objects.Geometry.SpatialReferenceProxy.ObtainProxy(spatialReference));
            // The choice stays enabled when there is no input or the input is not projected; a
            // projected input disables it and clears any value set earlier.
            measurementSpatialReference.Enabled = inputFeaturesParameter.IsEmpty2 || !spatialReference.IsProjected;
            if (!measurementSpatialReference.Enabled)
                measurementSpatialReference.SpatialReference = null;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Without a measurement spatial reference the default area units are offered; otherwise
        /// the units are taken from that spatial reference.
        /// </summary>
        private async Task UpdateMaxArea()
        {
            var maxAreaParameter = (NumericParameter)Parameters[@"max_area"];
            SpatialReference spatialReference = EnvelopeExtractor.Unwrap<SpatialReference>(((SpatialReferenceParameter)Parameters[@"measurement_spatial_reference"]).SpatialReference);
            if (spatialReference == null)
            {
                maxAreaParameter.AvailableUnits = UnitCatalog.DefaultAreaUnits;
                return;
            }
            maxAreaParameter.UpdateUnitsFromSpatialReference(spatialReference);
        }
    }
}
