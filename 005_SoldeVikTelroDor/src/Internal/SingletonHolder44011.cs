namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder44011
{
    public static void SetBufferField(SplitPolygonsParameters parameters, string fieldName) => parameters.Description = fieldName;
}
