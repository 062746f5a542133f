namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A text formatter that the configuration registry keeps per value type.
/// </summary>
internal interface ISegmentFormatter
{
}
