using System.Threading.Tasks;
using SoldeVik.TelroDor.Tools.IdentifyPro;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The attachments of an identified record (the Identify Pro attachments tab): listed, added, updated and deleted through the
/// record and an edit operation; enabling them runs the record's save.
/// </summary>
internal static class AttachmentsHelper
{
    // Its table is in a geodatabase (where attachments are kept)
    public static bool SupportsAttachmentsKind(IFeatureRecord record) => record is RelatedItem item && IdentifyProTool.SupportsAttachments(item.DisplayTable);

    public static Task<AttachmentContent[]> GetAttachmentsAsync(IFeatureRecord record) => record.GetChoicesAsync();

    public static bool IsEditable(IFeatureRecord record) => record.IsEditable;

    // Its table has attachments enabled
    public static Task<bool> IsEditableAsync(IFeatureRecord record) => record.ValidateAsync();

    public static Task EnableEditingAsync(IFeatureRecord record) => record.SaveAsync();

    public static Task<bool> AddAttachmentsAsync(IFeatureRecord record, string[] paths)
    {
        if (record is not RelatedItem item || item.Source4 == null) return Task.FromResult(false);
        var edit = new ArcGIS.Desktop.Editing.EditOperation { Name = UI.ViewModels.IdentifyPro.IdentifyProResources.IdentifyPro_Attachments_Add_Caption };
        foreach (var path in paths)
            edit.AddAttachment(item.Source4, item.ObjectId, path);
        return edit.ExecuteAsync();
    }

    public static Task DeleteAttachmentsAsync(IFeatureRecord record, AttachmentContent[] attachments) => record.SetChoicesAsync(attachments);

    public static Task<bool> UpdateAttachmentAsync(IFeatureRecord record, AttachmentContent attachment) => record.TryAddChoiceAsync(attachment);
}
