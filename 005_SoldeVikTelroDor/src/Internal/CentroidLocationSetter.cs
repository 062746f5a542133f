namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Offers the centroid locations that fit the input and keeps the current one where it is among them.
/// </summary>
internal static class CentroidLocationSetter
{
    public static void SetChoices(EnumValueParameter<CentroidLocation> parameter, CentroidLocation[] choices, CentroidLocation current) =>
        parameter.SetValues(choices, current);
}
