using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether an output parameter writes to none of an input parameter's sources.
/// </summary>
internal static class SelfHolder0683
{
    public static Task<bool> CheckCompatibility(IParameter output, IParameter input) => LayerSourceHelpers.AreSourcesCompatibleAsync(input, output);
}
