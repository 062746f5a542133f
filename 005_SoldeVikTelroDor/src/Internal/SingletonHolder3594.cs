namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3594
{
    public static GeometryResultSerializer ffmi(ProgressCallbackOptional progress) => new GeometryResultSerializer(progress);
}
