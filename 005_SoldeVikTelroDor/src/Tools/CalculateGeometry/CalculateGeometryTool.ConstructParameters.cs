/*
 * Builds the tool's seven parameters and links each dependent one to the parameters it reads, so
 * its update handler in OnInitialize.cs can recompute its state when they change. Input features
 * are the root. The unknown-units and output spatial reference parameters depend on the input.
 * Output units depend on those plus the measurement type, and the fields list depends on the
 * input, the spatial reference and the units. Execute, validation and the state methods later
 * index the returned collection by name, so each name here must match a constant in
 * CalculateGeometryTool.cs.
 */
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.CalculateGeometry
{
    partial class CalculateGeometryTool
    {
        public override IParameterCollection ConstructParameters()
        {
            // The literal equals InputFeaturesParamName, which the other partial files use to look
            // this parameter up. Only polyline and polygon feature classes are accepted.
            var inputFeaturesParam = new SourceItemList(
                Name,
                "in_features",
                new DatasetOptions
                {
                    DatasetType = XtDatasetType.FeatureClass,
                    GeometryTypes = new[] { GeometryType.Polyline, GeometryType.Polygon }
                },
                ParameterType.Required,
                false
            );

            var unknownSpatialRefUnitsParameter = new EnumValueParameter<Units>(
                Name, UnknownSpatialRefUnitsParamName, ParameterType.Optional, ParameterDirection.Input, null
            );
            unknownSpatialRefUnitsParameter.AddHostParameter(inputFeaturesParam);
            unknownSpatialRefUnitsParameter.AddUpdateHandler(UpdateUnknownSRUnitsParameter);

            var outputSpatialReferenceParameter = new SpatialReferenceParameter(
                Name, OutputSpatialReferenceParamName, ParameterType.Optional, ParameterDirection.Input
            );
            outputSpatialReferenceParameter.AddHostParameter(inputFeaturesParam);
            outputSpatialReferenceParameter.AddUpdateHandler(UpdateOutputSRparameter);

            // The predicate passed here matches only Units.Unknown. UpdateOutputUnits later
            // replaces the value list through SetValues.
            var outputUnitsParameter = new EnumValueParameter<Units>(
                Name, OutputUnitsParamName, ParameterType.Optional, ParameterDirection.Input, u => u == Units.Unknown
            );
            outputUnitsParameter.AddHostParameter(inputFeaturesParam);
            outputUnitsParameter.AddHostParameter(unknownSpatialRefUnitsParameter);
            outputUnitsParameter.AddHostParameter(outputSpatialReferenceParameter);
            outputUnitsParameter.AddUpdateHandler(UpdateOutputUnits);

            // Builds one description per entry of ParametersStatisticsProperties. The display name
            // and description come from the enum key, and the default field name and field type
            // come from that table.
            var fieldDescriptions = ParametersStatisticsProperties.ToDictionary(
                x => x.Key,
                x => new ParameterDescription
                {
                    DisplayName = ReflectionNameHelper.GetEnumDisplayName(x.Key),
                    Description = ReflectionNameHelper.GetEnumDescription(x.Key),
                    DefaultFieldName = x.Value.DefaultFieldName,
                    FieldType = x.Value.FieldType
                });

            var fields = ParametersStatisticsProperties.Keys.ToArray();

            // Values and Keys both start with all five measures. UpdateFieldsParameter narrows
            // Values to suit the input's geometry, and LoadParametersState narrows Keys to the
            // saved selection.
            var fieldsParam = new EnumChoiceParameter<GeometryParameter>(
                Name,
                "fields",
                ParameterType.Required,
                fieldDescriptions,
                null
            )
            {
                Values = fields,
                Keys = fields
            };

            fieldsParam.AddHostParameter(inputFeaturesParam);
            fieldsParam.AddHostParameter(outputSpatialReferenceParameter);
            fieldsParam.AddHostParameter(outputUnitsParameter);
            fieldsParam.AddUpdateHandler(UpdateFieldsParameter);

            var measurementTypeParameter = new EnumValueParameter<MeasurementType>(
                Name, MeasurementTypeParamName, ParameterType.Optional, ParameterDirection.Input, null
            );
            measurementTypeParameter.AddHostParameter(inputFeaturesParam);
            measurementTypeParameter.AddHostParameter(outputSpatialReferenceParameter);
            measurementTypeParameter.AddUpdateHandler(UpdateMeasurement);

            // This link is added only after the measurement-type parameter exists, because
            // UpdateOutputUnits offers linear units when the measurement type is GEODESIC.
            outputUnitsParameter.AddHostParameter(measurementTypeParameter);

            // The parameter is derived, so UpdateOutput fills it from the input's full path rather
            // than the user.
            var outputFeaturesParameter = new OutputFeatureClassParameter(
                Name, OutputFeaturesParamName, ParameterType.Derived
            );
            outputFeaturesParameter.AddHostParameter(inputFeaturesParam);
            outputFeaturesParameter.AddUpdateHandler(UpdateOutput);

            return new NamedItemCollection
            {
                inputFeaturesParam,
                fieldsParam,
                unknownSpatialRefUnitsParameter,
                outputSpatialReferenceParameter,
                outputUnitsParameter,
                measurementTypeParameter,
                outputFeaturesParameter
            };
        }
    }
}
