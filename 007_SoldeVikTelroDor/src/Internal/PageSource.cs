namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The native licensing engine's view of a licence's context values.
/// </summary>
internal interface PageSource
{
    object GetValue(int id);

    void WriteData(string name, byte[] data);
}
