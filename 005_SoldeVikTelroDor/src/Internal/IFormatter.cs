namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A field formatter, held by the type it formats; the typed formatters add their members.
/// </summary>
internal interface IFormatter
{
}
