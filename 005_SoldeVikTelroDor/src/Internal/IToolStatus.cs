namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A command whose state is a toggle (checked or not): the tools navigator shows it as a toggle item.
/// </summary>
public interface IToolStatus : ICommandDescriptor
{
}
