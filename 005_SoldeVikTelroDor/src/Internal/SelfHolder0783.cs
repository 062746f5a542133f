namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Whether the run's options ask for the selected rows only.
/// </summary>
internal static class SelfHolder0783
{
    public static bool GetUseSelection(OptionSet options) => options.Enabled;
}
