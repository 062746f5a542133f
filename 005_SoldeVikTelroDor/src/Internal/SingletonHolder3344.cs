namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3344
{
    public static AlignmentOptions2 ffkk() => new AlignmentOptions2();
}
