/*
 * Represents one identified record keyed by object ID. It exposes its attributes, geometry
 * details, related records and attachments, and almost all of these are fetched asynchronously.
 * Edit state sits alongside: Apply returns a Task of bool, and Discard is synchronous.
 */
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Data;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public interface IIdentifyObject
    {
        long OID { get; }
        string Label { get; }

        Task<string> GetDisplayNameAsync();

        Task<bool> GetIsSelectedAsync();
        Task<IIdentifyObject[]> GetRelates();

        Task<IRowAttribute[]> GetAttributes();
        Task<IAttribute[]> GetGeometryInfo();

        bool CanEditAttachments();
        Task<bool> IsAttachmentsEnabled();
        Task EnableAttachments();
        Task AddAttachments(string[] pathes);
        Task<bool> HasAttachments();
        Task<Attachment[]> GetAttachments();
        Task<bool> UpdateAttachment(Attachment attachment);
        Task DeleteAttachments(Attachment[] attachments);

        /// <summary>
        /// Parent has a setter, so the owning item can be assigned or replaced after the object is
        /// created.
        /// </summary>
        ITocItem Parent { get; set; }
        bool IsEditable { get; }
        bool IsDirty { get; }
        Task<bool> Apply();
        void Discard();
    }
}
