using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Runs a table statistics writer.
/// </summary>
internal static class RowWriter
{
    public static void Write(FieldInformationWriter writer, ICancelTracker cancelTracker, object progress) => writer.Write(cancelTracker);
}
