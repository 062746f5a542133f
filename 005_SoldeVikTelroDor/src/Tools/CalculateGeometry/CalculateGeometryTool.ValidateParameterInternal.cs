/*
 * Validates one parameter at a time by name, adding errors of High severity to the shared log and
 * returning it. Input features must not be empty, the fields are checked against the input by
 * ParameterValidator, and a set output spatial reference must not be unknown. Any other parameter
 * passes unchanged.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Tools.CalculateGeometry
{
    partial class CalculateGeometryTool
    {
        protected override async Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
        {
            // Makes the method yield before running the synchronous checks below.
            await Task.Yield();

            switch (param.Name)
            {
                case InputFeaturesParamName:
                    if (((IDataSourceCollection2) param).IsEmpty2)
                        result.AddError(TelroDor.Core.Properties.Resources.MsgInputFeaturesInvalid, ErrorSeverity.High);
                    break;
                case FieldsParamName:
                    var fieldsParam = (IParameterSet<GeometryParameter>) param;
                    var inputFeaturesParam = (IDataSourceCollection2) Parameters[InputFeaturesParamName];
                    ParameterValidator.ValidateTableFields(result, fieldsParam, inputFeaturesParam);
                    break;
                case OutputSpatialReferenceParamName:
                    var spatialReferenceParam = (SpatialReferenceParameter) param;
                    if (!spatialReferenceParam.IsEmpty2)
                    {
                        var spatialReference = spatialReferenceParam.SpatialReference;
                        if (spatialReference != null && spatialReference.IsUnknown)
                            result.AddError(TelroDor.Core.Properties.Resources.MsgOutputSRCannotBeUnknown, ErrorSeverity.High);
                    }
                    break;
            }

            return result;
        }
    }
}
