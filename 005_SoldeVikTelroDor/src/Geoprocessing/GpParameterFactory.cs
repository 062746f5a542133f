/*
 * Turns a tool parameter into a matching geoprocessing wrapper by testing its runtime type against
 * a fixed list of patterns. When no pattern fits, it falls back to a plain string wrapper through
 * CreateStringParameter. The switch takes the first arm that fits, so an object matching several
 * listed types gets the earliest one, and reordering the arms changes the result. A null parameter
 * matches no type pattern and also ends in the string fallback.
 */
using System.Diagnostics;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;

namespace SoldeVik.TelroDor.Geoprocessing;

public static class GpParameterFactory
{
    public static GpParameterBase CreateParameter(IParameter toolParameter)
    {
        string messageBoxText = "Unable to find Geoprocessing parameter type for ";
        string typename = ((toolParameter != null) ? toolParameter.GetType().FullName : null) ?? "NULL";
        string messageBoxText2 = messageBoxText + typename;
        Trace.TraceWarning(messageBoxText2);
        // FieldListParameter is the only arm that marks its wrapper multi-value; FieldSelector
        // gets the same wrapper type without setting IsMultiValue. A MapMemberParameter becomes a
        // table view only when it allows both FeatureClass and Table; otherwise it moves on to the
        // IDataSourceCollection2 test and then to the string fallback.
        return toolParameter switch
        {
            DatasetParameter result2 => new TableViewGpParameter(result2), 
            EnvelopeParameter result3 => new ExtentGpParameter(result3), 
            OutputFeatureClassParameter result4 => new FeatureClassGpParameter(result4), 
            FieldParameter result5 => new StringValueGpParameter(result5), 
            LinearUnitParameter result6 => new LengthValueGpParameter(result6), 
            IFieldSelectionParameter result7 => new StringValueGpParameter(result7), 
            FieldListParameter fieldsParameter => new FieldsGpParameter(fieldsParameter)
            {
                IsMultiValue = true
            }, 
            FieldSelector result10 => new FieldsGpParameter(result10), 
            IntValueParameter result11 => new LongValueGpParameter(result11), 
            DoubleValueParameter result12 => new DoubleValueGpParameter(result12), 
            OutputFileParameter result13 => new FileGpParameter(result13), 
            BooleanParameter result14 => new BooleanValueGpParameter(result14), 
            SpatialReferenceParameter result16 => new SpatialReferenceGpParameter(result16), 
            IParameterNameList result18 => new ParametersGpParameter(result18), 
            MapMemberParameter result19 when result19.IsDatasetTypeAllowed(XtDatasetType.FeatureClass) && result19.IsDatasetTypeAllowed(XtDatasetType.Table) => new TableViewGpParameter(result19), 
            IDataSourceCollection2 result20 => new InputDataSourceGpParameter(result20), 
            _ => CreateStringParameter(toolParameter), 
        };
    }

    /// <summary>
    /// Logs a second warning and wraps the parameter as a string, the catch-all for any type the
    /// switch does not list.
    /// </summary>
    private static GpParameterBase CreateStringParameter(IParameter toolParameter)
    {
        Trace.TraceWarning("Falling back to string Geoprocessing parameter");
        return new StringValueGpParameter(toolParameter);
    }
}
