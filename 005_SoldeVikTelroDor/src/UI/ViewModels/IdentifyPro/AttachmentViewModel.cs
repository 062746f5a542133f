using System.IO;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    /// <summary>
    /// An attachment listed in the attachments tab: opened with its program, deleted, its name shown for editing.
    /// </summary>
    public sealed class AttachmentViewModel : BaseViewModel<AttachmentContent>
    {
        private readonly AttachmentsViewModel _parent;
        private string _name;

        public AttachmentViewModel(AttachmentContent attachment, AttachmentsViewModel parent)
        {
            Model = attachment;
            _parent = parent;
            _name = attachment.Name;
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        // The name box shows the attachment's name
        public Task Load()
        {
            Name = Model.Name;
            return Task.CompletedTask;
        }

        // Written to a file of its name in the temporary folder and opened with the program that opens such files
        public void Open()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetFileName(Model.Name));
            Model.SaveToFile(path);
            ProcessLauncher.Start(path);
        }

        public Task DeleteAttachment()
        {
            _parent.DeleteAttachmentsCommand.Execute(new object[] { this });
            return Task.CompletedTask;
        }
    }
}
