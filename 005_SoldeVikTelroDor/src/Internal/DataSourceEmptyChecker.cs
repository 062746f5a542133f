namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether a parameter holds no value.
/// </summary>
internal static class DataSourceEmptyChecker
{
    public static bool cunu(IParameter parameter) => parameter.IsEmpty2;

    public static bool IsEmpty(IParameter parameter) => parameter.IsEmpty2;
}
