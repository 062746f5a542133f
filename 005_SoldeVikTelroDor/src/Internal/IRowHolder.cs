namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A record of the part that holds the host's row it was read from.
/// </summary>
internal interface IRowHolder<out T>
{
    T Row { get; }
}
