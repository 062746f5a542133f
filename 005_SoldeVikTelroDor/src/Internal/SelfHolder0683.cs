using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder0683
{
    public static Task<bool> IsCompatibleAsync(IParameter input, IParameter output) => LayerSourceHelpers.AreSourcesCompatibleAsync(input, output);
    public static Task<bool> ValidateOutputAsync(IParameter input, IParameter output) => LayerSourceHelpers.AreSourcesCompatibleAsync(input, output);
    public static Task<bool> IsDifferentDatasetAsync(IParameter input, IParameter output) => LayerSourceHelpers.AreSourcesCompatibleAsync(input, output);
}
