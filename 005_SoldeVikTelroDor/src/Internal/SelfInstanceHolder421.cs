using System.Resources;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The resource manager of the UI's resources.
/// </summary>
internal static class SelfInstanceHolder421
{
    public static ResourceManager fcsy() => SoldeVik.TelroDor.UI.Resources.ResourceManager;
}
