namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// An adapter of the part over a value of the host, which it hands back.
/// </summary>
internal interface IWrapper<out T>
{
    T Inner { get; }
}
