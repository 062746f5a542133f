/*
 * Runs the tool. It reads each parameter by name, records input and choice details through
 * ParameterStatistics, decides which input and output units to pass on, and hands everything to
 * GeometryFieldsOperation. When the input spatial reference is geographic or projected, units are
 * set only in certain cases; otherwise the input unit comes from the unknown-units parameter.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools.CalculateGeometry
{
    partial class CalculateGeometryTool
    {
        public override async Task Execute(
            IParameterCollection parameters,
            ICancelTracker tracker = null,
            OptionSet options = null,
            IToolMessages messages = null)
        {
            var inputDataSourceParam = (SourceItemList) parameters[InputFeaturesParamName];
            var inputDataSource = inputDataSourceParam.FirstEntry;

            // A selection is used when the options enable it or the parameter asks for it. Failing
            // both, it is used if the input actually has selected features.
            var useSelection = options?.Enabled == true || inputDataSourceParam.UseSelection;

            if (!useSelection)
            {
                useSelection = await inputDataSourceParam.HasSelection.GetValueAsync();
            }

            // These statistics calls run inside QueuedTask.Run and are awaited before the
            // remaining parameters are read.
            await QueuedTask.Run(() =>
            {
                ParameterStatistics.SetInputDatastoreType(inputDataSourceParam, Name);
                ParameterStatistics.SetInputRowsCount(inputDataSourceParam, Name, useSelection);
            }, TaskCreationOptions.None);

            var fieldsAndTypesParam = (EnumChoiceParameter<GeometryParameter>) parameters[FieldsParamName];
            var unknownSpatialRefUnitsParam = (EnumValueParameter<Units>) parameters[UnknownSpatialRefUnitsParamName];
            var outputSatialReferenceParameter = (SpatialReferenceParameter) parameters[OutputSpatialReferenceParamName];
            var outputUnitsParam = (EnumValueParameter<Units>) parameters[OutputUnitsParamName];
            var measurementTypeParam = (EnumValueParameter<MeasurementType>) parameters[MeasurementTypeParamName];

            var fieldNames = fieldsAndTypesParam.DisplayNames;
            // An empty measurement-type parameter falls back to PLANAR. The value is cast straight
            // to LengthMeasurementType, so the two enums' numeric values must line up.
            var lengthMeasurementType = (LengthMeasurementType) (measurementTypeParam.IsEmpty2 ? MeasurementType.PLANAR : measurementTypeParam.Value);

            Unit inputUnit = null;
            Unit outputUnit = null;
            Unit selectedOutputUnit = null;

            // Zero means no unit was chosen, which leaves selectedOutputUnit null.
            if (!outputUnitsParam.IsEmpty2 && outputUnitsParam.Value != 0)
                selectedOutputUnit = UnitCatalog.ToUnit(outputUnitsParam.Value);

            ParameterStatistics.SetSelectedParameters(fieldsAndTypesParam, Name, ParametersStatisticsProperties);
            ParameterStatistics.SetEnumValue(measurementTypeParam, Name, StatisticsPropertyType.MeasurementType);
            ParameterStatistics.SetEnumValue(outputUnitsParam, Name, StatisticsPropertyType.OutputUnits);

            SpatialReference inputSpatialReference = inputDataSourceParam.GetSpatialReference();

            // Null when the parameter is empty. In that case the unit below is taken from the
            // input's spatial reference.
            SpatialReference outputSatialReference =
                outputSatialReferenceParameter.IsEmpty2
                    ? null
                    : outputSatialReferenceParameter.SpatialReference?.ToArcGisSpatialReference();

            if (inputSpatialReference.IsGeographic || inputSpatialReference.IsProjected)
            {
                var spatialReferenceUnit = (GeometryExtensions.IsUnknown(outputSatialReference) ? inputSpatialReference : outputSatialReference).Unit;

                // Because && binds tighter than ||, units are set when the reference unit and
                // chosen unit differ in UnitType. They are also set whenever acres or hectares are
                // requested, even if no output unit was chosen. Example: a projected input with
                // another linear unit chosen and only LENGTH selected leaves both units null.
                if (spatialReferenceUnit != null && selectedOutputUnit != null && spatialReferenceUnit.UnitType != selectedOutputUnit.UnitType ||
                    fieldNames.ContainsKey(GeometryParameter.ACRES) ||
                    fieldNames.ContainsKey(GeometryParameter.HECTARES))
                {
                    inputUnit = spatialReferenceUnit;
                    outputUnit = selectedOutputUnit;
                }
            }
            else
            {
                // A zero value gives a null input unit.
                var unknownSpatialRefUnits = unknownSpatialRefUnitsParam.Value;
                inputUnit = unknownSpatialRefUnits != 0 ? UnitCatalog.ToUnit(unknownSpatialRefUnits) : null;
                outputUnit = selectedOutputUnit;
            }

            var settings = new GeometryMeasurementSettings
            {
                FeatureSource = inputDataSource.ToFeatureSource(),
                UseSelection = useSelection,
                FieldNames = fieldNames,
                SpatialReference = outputSatialReference,
                UseUSSurveyAcre = USSurveyAcre,
                LengthMeasurementType = lengthMeasurementType,
                InputUnit = inputUnit,
                OutputUnit = outputUnit
            };

            // The cancel tracker is handed to the operation as received, and it may be null.
            await new GeometryFieldsOperation(settings).ExecuteAsync(tracker);
        }
    }
}
