namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads the GPX export's progress message.
/// </summary>
internal static class InstanceHolder4562
{
    public static string GetProgressFormat() => Properties.Resources.GpxExportProgressFormat;
}
