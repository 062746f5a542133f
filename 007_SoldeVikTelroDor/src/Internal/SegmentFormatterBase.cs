namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Formats a value of type T as text and parses it back.
/// </summary>
internal abstract class SegmentFormatterBase<T> : ISegmentFormatter
{
    public abstract string Format(T value);

    public abstract bool TryParse(T value, string text);
}
