namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// An object of the part that holds a value of the host (a map member, a spatial reference) and hands it back.
/// </summary>
internal interface IValueWrapper<out T>
{
    T Value { get; }
}
