namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A GPX value that is also kept as text in an attribute column.
/// </summary>
public interface IGpxLink
{
    void Parse(string text);
}
