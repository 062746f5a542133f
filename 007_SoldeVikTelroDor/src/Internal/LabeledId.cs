namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A licence status that the native engine hands back: a label and a number.
/// </summary>
public class LabeledId
{
    public string Label { get; set; }

    public int Value { get; set; }
}
