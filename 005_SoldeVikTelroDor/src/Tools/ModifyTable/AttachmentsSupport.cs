namespace SoldeVik.TelroDor.Tools.ModifyTable
{
    /// <summary>
    /// Whether the host's data access reads and writes the attachments of rows: the Modify table tool offers to copy them only then.
    /// </summary>
    internal static class AttachmentsSupport
    {
        public static bool IsAvailable { get; } =
            typeof(ArcGIS.Core.Data.Row).GetMethod("GetAttachments") != null &&
            typeof(ArcGIS.Core.Data.Row).GetMethod("AddAttachment") != null;
    }
}
