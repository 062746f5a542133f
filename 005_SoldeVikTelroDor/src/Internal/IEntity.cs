namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Marks an object the part wraps; its implementers add their own members.
/// </summary>
public interface IEntity
{
}
