namespace SoldeVik.TelroDor.Geoprocessing;

/// <summary>
/// Interface representing an ESRI geoprocessing parameter.
/// </summary>
public interface IGPParameter
{
    /// <summary>
    /// String value of the parameter as it would appear in a geoprocessing dialog box.
    /// </summary>
    string ValueAsText { get; set; }
}
