namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A payload opened by the native licensing engine, read in runs of bytes.
    /// </summary>
    internal interface IValueReader
    {
        [StatusCode(0)]
        int GetLength();

        [StatusCode(1)]
        byte[] Read(int count);
    }
}
