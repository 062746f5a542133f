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
            var inputFeaturesParam = new SourceItemList(
                ToolHelper.GetDisplayName(this),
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
                ToolHelper.GetDisplayName(this), UnknownSpatialRefUnitsParamName, ParameterType.Optional, ParameterDirection.Input, null
            );
            unknownSpatialRefUnitsParameter.AddHostParameter(inputFeaturesParam);
            unknownSpatialRefUnitsParameter.AddUpdateHandler(UpdateUnknownSRUnitsParameter);

            var outputSpatialReferenceParameter = new SpatialReferenceParameter(
                ToolHelper.GetDisplayName(this), OutputSpatialReferenceParamName, ParameterType.Optional, ParameterDirection.Input
            );
            outputSpatialReferenceParameter.AddHostParameter(inputFeaturesParam);
            outputSpatialReferenceParameter.AddUpdateHandler(UpdateOutputSRparameter);

            var outputUnitsParameter = new EnumValueParameter<Units>(
                ToolHelper.GetDisplayName(this), OutputUnitsParamName, ParameterType.Optional, ParameterDirection.Input, u => u == Units.Unknown
            );
            outputUnitsParameter.AddHostParameter(inputFeaturesParam);
            outputUnitsParameter.AddHostParameter(unknownSpatialRefUnitsParameter);
            outputUnitsParameter.AddHostParameter(outputSpatialReferenceParameter);
            outputUnitsParameter.AddUpdateHandler(UpdateOutputUnits);

            var fieldDescriptions = ParametersStatisticsProperties.ToDictionary(
                x => x.Key,
                x => new ParameterDescription
                {
                    Name = x.Key.GetEnumDisplayName(),
                    Description = x.Key.GetEnumDescription(),
                    FieldName = x.Value.DefaultFieldName,
                    FieldType = x.Value.FieldType
                });

            var fields = ParametersStatisticsProperties.Keys.ToArray();

            var fieldsParam = new EnumChoiceParameter<GeometryParameter>(
                ToolHelper.GetDisplayName(this),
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
                ToolHelper.GetDisplayName(this), MeasurementTypeParamName, ParameterType.Optional, ParameterDirection.Input, null
            );
            measurementTypeParameter.AddHostParameter(inputFeaturesParam);
            measurementTypeParameter.AddHostParameter(outputSpatialReferenceParameter);
            measurementTypeParameter.AddUpdateHandler(UpdateMeasurement);

            outputUnitsParameter.AddHostParameter(measurementTypeParameter);

            var outputFeaturesParameter = new OutputFeatureClassParameter(
                ToolHelper.GetDisplayName(this), OutputFeaturesParamName, ParameterType.Derived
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
