namespace SoldeVik.TelroDor.Internal;

internal static class NoticeCursor
{
    public static ExtendedDataSet ehoo() => new ExtendedDataSet();
}
