namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The value type of a GPX attribute column.
/// </summary>
public enum FieldKind
{
    String,
    Integer,
    Double,
    Date
}
