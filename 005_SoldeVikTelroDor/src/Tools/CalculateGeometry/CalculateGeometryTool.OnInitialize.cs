/*
 * Holds the update handlers registered in ConstructParameters. Each handler rereads the current
 * parameters by name and changes one dependent parameter's enabled state, value list or value.
 * Most of them first check whether the input spatial reference is unknown and which reference the
 * output will use: the output parameter's when set, otherwise the input's when that is known. The
 * synchronous handlers return Task.WhenAll() with no tasks, which is an already completed task.
 */
using ArcGIS.Core.Geometry;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Tools.CalculateGeometry
{

    partial class CalculateGeometryTool
    {
        /// <summary>
        /// The output spatial reference can be chosen while no input is set or when the input's
        /// reference is known.
        /// </summary>
        private Task UpdateOutputSRparameter()
        {
            var inputDataSourceParameter = (SourceItemList) Parameters[InputFeaturesParamName];
            var isSRUnknown = GeometryExtensions.IsUnknown(inputDataSourceParameter.GetSpatialReference());
            var p = (SpatialReferenceParameter) Parameters[OutputSpatialReferenceParamName];
            p.Enabled = inputDataSourceParameter.IsEmpty2 || !isSRUnknown;
            return Task.WhenAll();
        }

        // The measures that fit the input's geometry: length for lines, perimeter and areas for polygons (GeometryFieldsOperation).
        private Task UpdateFieldsParameter()
        {
            var fieldsParam = (EnumChoiceParameter<GeometryParameter>) Parameters["fields"];
            var geometryType = ((IDataSourceCollection2) Parameters[InputFeaturesParamName]).Selected?.ToFeatureSource()?.GetGeometryType();
            // A missing selection or any other geometry type offers all five measures.
            fieldsParam.Values = geometryType == ArcGIS.Core.Geometry.GeometryType.Polyline
                ? new[] { GeometryParameter.LENGTH }
                : geometryType == ArcGIS.Core.Geometry.GeometryType.Polygon
                    ? new[] { GeometryParameter.PERIMETER, GeometryParameter.AREA, GeometryParameter.ACRES, GeometryParameter.HECTARES }
                    : ParametersStatisticsProperties.Keys.ToArray();
            return Task.WhenAll();
        }

        /// <summary>
        /// The unknown-units parameter is enabled only when the input's spatial reference is
        /// unknown. In that case ApplyFilter is called with a null filter and the current value.
        /// </summary>
        private Task UpdateUnknownSRUnitsParameter()
        {
            var isSRUnknown = GeometryExtensions.IsUnknown(((SourceItemList) Parameters[InputFeaturesParamName]).GetSpatialReference());
            var p = (EnumValueParameter<Units>) Parameters[UnknownSpatialRefUnitsParamName];

            p.Enabled = isSRUnknown;

            if (isSRUnknown)
                p.ApplyFilter(null, p.Value);

            return Task.WhenAll();
        }

        private Task UpdateOutputUnits()
        {
            var dataSourceParameter = (SourceItemList) Parameters[InputFeaturesParamName];

            var inputSpatialReference = dataSourceParameter.GetSpatialReference();
            var isSRUnknown = GeometryExtensions.IsUnknown(inputSpatialReference);

            SpatialReference outputSpatialReference = null;
            var outputSpatialReferenceParameter = (SpatialReferenceParameter) Parameters[OutputSpatialReferenceParamName];

            if (!outputSpatialReferenceParameter.IsEmpty2)
                outputSpatialReference = outputSpatialReferenceParameter.SpatialReference?.ToArcGisSpatialReference();

            // A known input falls back to its own reference when no output reference is set. An
            // unknown input uses only the output reference, which can be null.
            var outputSpatialRef = !isSRUnknown ? outputSpatialReference ?? inputSpatialReference : outputSpatialReference;

            var unknownSpatialRefUnitsParameter = (EnumValueParameter<Units>) Parameters[UnknownSpatialRefUnitsParamName];
            var unitsParameter = (EnumValueParameter<Units>) Parameters[OutputUnitsParamName];
            var units = unitsParameter.Value;

            var enabled = true;

            Units[] options;

            if (isSRUnknown)
            {
                var unknownSpatialRefUnits = unknownSpatialRefUnitsParameter.Value;

                // While the unknown-reference units are still zero, the only option is the zero
                // value. The parameter is enabled only while no input is set.
                if (unknownSpatialRefUnits == 0)
                {
                    options = UnknownUnits;
                    enabled = dataSourceParameter.IsEmpty2;
                }
                else if ((int) unknownSpatialRefUnits >= 9102 && (int) unknownSpatialRefUnits <= 9105)
                {
                    options = AngularUnits;
                }
                else
                {
                    options = LinearUnits;
                }
            }
            else if (((EnumValueParameter<MeasurementType>) Parameters[MeasurementTypeParamName]).Value == MeasurementType.GEODESIC)
                options = LinearUnits;
            else if (outputSpatialRef.IsGeographic)
                options = AngularUnits;
            else
                options = LinearUnits;

            // An unset or Degree value is moved to Meters only when the new list contains Meters;
            // otherwise the current value goes to SetValues unchanged. Example: if LinearUnits
            // includes Meters, a Degree value left over from a geographic reference becomes
            // Meters.
            if ((units == 0 || units == Units.Degree) && options.Contains(Units.Meters))
            {
                units = Units.Meters;
            }

            unitsParameter.SetValues(options, units);
            unitsParameter.Enabled = enabled;

            return Task.WhenAll();
        }

        private Task UpdateMeasurement()
        {
            var inputDataSourceParameter = (SourceItemList) Parameters[InputFeaturesParamName];
            var inputSpatialReference = inputDataSourceParameter.GetSpatialReference();
            var isSRUnknown = GeometryExtensions.IsUnknown(inputSpatialReference);

            SpatialReference outputSpatialReference = null;
            var outputSpatialReferenceParameter = (SpatialReferenceParameter) Parameters[OutputSpatialReferenceParamName];

            if (!outputSpatialReferenceParameter.IsEmpty2)
                outputSpatialReference = outputSpatialReferenceParameter.SpatialReference?.ToArcGisSpatialReference();

            var outputSpatialRef = !isSRUnknown ? outputSpatialReference ?? inputSpatialReference : outputSpatialReference;

            var measurementTypeParameter = (EnumValueParameter<MeasurementType>) Parameters[MeasurementTypeParamName];

            // By default the list holds only the zero value of MeasurementType.
            MeasurementType[] options = new MeasurementType[1];

            if (inputDataSourceParameter.IsEmpty2)
                options = AllMeasurementTypes;

            // All types are offered when there is no input, or when the input is known and the
            // output reference is null or geographic. A known projected input with no output
            // override keeps only the single default.
            if (!isSRUnknown && (outputSpatialRef is null || outputSpatialRef.IsGeographic))
                options = AllMeasurementTypes;

            measurementTypeParameter.SetValues(options, measurementTypeParameter.Value);

            return Task.WhenAll();
        }

        /// <summary>
        /// Sets the derived output to the full path of the first input entry, or null when there is
        /// none. Unlike the other handlers, this one awaits its work.
        /// </summary>
        private async Task UpdateOutput()
        {
            var inputDataSource = (SourceItemList) Parameters[InputFeaturesParamName];

            var outputParameter = (OutputFeatureClassParameter) Parameters[OutputFeaturesParamName];

            var dataSource = inputDataSource.FirstEntry;
            var outputPath = dataSource != null ? dataSource.ToSource()?.GetFullPath() : null;

            await outputParameter.SetAsText(outputPath);
        }
        
        /// <summary>
        /// Projected is tested first, so a reference that reports both is classed as Projected;
        /// anything else is Unknown.
        /// </summary>
        private static SpatialReferenceType GetSpatialReferenceType(SpatialReference spatialReference)
        {
            return spatialReference.IsProjected
                ? SpatialReferenceType.Projected
                : spatialReference.IsGeographic
                    ? SpatialReferenceType.Geographic
                    : SpatialReferenceType.Unknown;
        }
    }
}
