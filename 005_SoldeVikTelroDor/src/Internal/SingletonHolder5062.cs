namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder5062
{
    public static BinaryReaderExtensions.ReaderContext ffxq() => new BinaryReaderExtensions.ReaderContext();
}
