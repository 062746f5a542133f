/*
 * Shows the attachments of the object held by the parent view model and lets the user enable
 * attachment editing, add files, delete selected attachments and save selected attachments to
 * disk. The attachment list is an async property whose loader wraps each attachment in an
 * AttachmentViewModel and puts the count into the caption, and Reload runs that loader again. Each
 * command catches its exceptions and logs them instead of rethrowing. The add, delete and save
 * commands bump a usage counter only when there is work to do, but commit statistics in their
 * finally block on every run. IsEnabled is filled asynchronously at construction and again after
 * each enable attempt.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using System;
using System.IO;
using System.Collections.Generic;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using ArcGIS.Desktop.Catalog;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed class AttachmentsViewModel : ObjectInfoViewModel
    {
        /// <summary>
        /// Backing field for IsEnabled, written only by UpdateIsEnabledAsync.
        /// </summary>
        private bool _isEnabled;
        private ICommand _enableAttachmentsCommand;
        private ICommand _addAttachmentsCommand;
        private ICommand _deleteAttachmentsCommand;
        public ICommand _saveAttachmentsCommand;

        public AttachmentsViewModel(IdentifyObjectViewModel parent)
            : base(parent, IdentifyProResources.IdentifyPro_Attachments_Caption)
        {
            // Decided once per view model from the kind of the parent's model; it is not
            // recomputed when the model changes.
            _isSupported = AttachmentsHelper.SupportsAttachmentsKind(_parent.Model);

            // Not awaited, so the constructor returns before the answer arrives and IsEnabled
            // reads false until the helper completes; SetProperty then notifies the view.
            _ = UpdateIsEnabledAsync();
            Attachments = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<ObservableCollection<AttachmentViewModel>>(async () =>
            {
                var attachmentsVM = new ObservableCollection<AttachmentViewModel>();
                var attachments = await AttachmentsHelper.GetAttachmentsAsync(_parent.Model);
                // A null result leaves an empty collection and the caption unchanged; three
                // attachments would format the caption template with 3.
                if (attachments != null)
                {
                    foreach (var attachment in attachments)
                    {
                        attachmentsVM.Add(new AttachmentViewModel(attachment, this));
                    }

                    Caption = string.Format(IdentifyProResources.IdentifyPro_Attachments_Caption_Template, attachmentsVM.Count);
                }

                return attachmentsVM;
            }, null);
        }

        /// <summary>
        /// Asked synchronously on each read, unlike IsEnabled, which caches the result of the async
        /// check.
        /// </summary>
        public override bool IsEditable => AttachmentsHelper.IsEditable(_parent.Model);

        public AsyncProperties.AsyncProperty<ObservableCollection<AttachmentViewModel>> Attachments { get; }

        /// <summary>
        /// Rebuilds the child view models and the caption by running the loader again through the
        /// async property.
        /// </summary>
        public void Reload()
        {
            Attachments.Refresh();
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            private set => SetProperty(ref _isEnabled, value);
        }

        private async Task UpdateIsEnabledAsync()
        {
            IsEnabled = await AttachmentsHelper.IsEditableAsync(_parent.Model);
        }

        public ICommand EnableAttachmentsCommand => _enableAttachmentsCommand ??= AsyncCommandFactory.CreateAsyncCommand(async delegate
        {
            try
            {
                await AttachmentsHelper.EnableEditingAsync(_parent.Model);
                // The caption shows zero only when editing actually became possible after the
                // enable call.
                if (await AttachmentsHelper.IsEditableAsync(_parent.Model))
                {
                    Caption = string.Format(IdentifyProResources.IdentifyPro_Attachments_Caption_Template, 0);
                }
            }
            catch (Exception e)
            {
                Log.Error(e, IdentifyProResources.IdentifyPro_Attachments_Enable_Error);
            }
            finally
            {
                // Runs after success and after failure, so IsEnabled matches the model's real
                // state either way.
                _ = UpdateIsEnabledAsync();
            }
        }, null, false);

        public ICommand AddAttachmentsCommand => _addAttachmentsCommand ??= AsyncCommandFactory.CreateAsyncCommand(async delegate
        {
            try
            {
                var dialog = new OpenItemDialog { Title = IdentifyProResources.IdentifyPro_Attachments_Add_DialogTitle, MultiSelect = true };
                // A cancelled dialog gives null and an empty selection gives a zero-length array;
                // both skip the statistic and the add.
                var array = dialog.ShowDialog() == true ? dialog.Items.Select(x => x.Path).ToArray() : null;
                if (array != null && array.Length != 0)
                {
                    StatisticsManager.IncreaseValue(ComponentNames.IdentifyPro, StatisticsPropertyType.AddAttachments);
                    await AttachmentsHelper.AddAttachmentsAsync(_parent.Model, array);
                }
            }
            catch (Exception e)
            {
                Log.Error(e, IdentifyProResources.IdentifyPro_Attachments_Add_Error);
            }
            finally
            {
                // Commits even when the dialog was cancelled or the add threw.
                StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
            }
        }, null, false);

        public ICommand DeleteAttachmentsCommand => _deleteAttachmentsCommand ??= CommandBase.CreateAsyncCommand<IReadOnlyList<object>>(async delegate (IReadOnlyList<object> items)
        {
            try
            {
                if (items != null && items.Count != 0)
                {
                    StatisticsManager.IncreaseValue(ComponentNames.IdentifyPro, StatisticsPropertyType.DeleteAttachments);
                    // Items that are not AttachmentViewModel are dropped; if none remain, an empty
                    // array still goes to the helper.
                    IEnumerable<AttachmentViewModel> enumerable = items.OfType<AttachmentViewModel>();
                    await AttachmentsHelper.DeleteAttachmentsAsync(_parent.Model, (from x in enumerable
                                                                                   select x.Model).ToArray());
                }
            }
            catch (Exception e)
            {
                Log.Error(e, IdentifyProResources.IdentifyPro_Attachments_Delete_Error);
            }
            finally
            {
                StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
            }
        }, null, null, false);

        /// <summary>
        /// Unlike the other commands this one runs synchronously, including the dialogs and the
        /// file writes.
        /// </summary>
        public ICommand SaveAttachmentsCommand => _saveAttachmentsCommand ??= CommandBase.CreateCommand2<IReadOnlyList<object>>(delegate (IReadOnlyList<object> items)
        {
            try
            {
                if (items == null || items.Count == 0)
                {
                    return;
                }

                StatisticsManager.IncreaseValue(ComponentNames.IdentifyPro, StatisticsPropertyType.SaveAttachments);
                AttachmentContent[] array = items.OfType<AttachmentViewModel>().Select(x => x.Model).ToArray();
                // One selected attachment gets a file-save dialog; two or more get a folder picker
                // and keep their own names.
                if (array.Length == 1)
                {
                    AttachmentContent attachment = array[0];
                    // The default extension comes from the attachment name, so "report.pdf"
                    // suggests ".pdf".
                    var saveDialog = new SaveItemDialog { Title = IdentifyProResources.IdentifyPro_Attachments_SaveAs_DialogTitle, DefaultExt = System.IO.Path.GetExtension(attachment.Name) };
                    var text = saveDialog.ShowDialog() == true ? saveDialog.FilePath : null;
                    if (!string.IsNullOrEmpty(text))
                    {
                        attachment.SaveToFile(text);
                    }
                }
                else
                {
                    var folderDialog = new OpenItemDialog { Title = IdentifyProResources.IdentifyPro_Attachments_SaveAs_DialogTitle, Filter = ItemFilters.folders };
                    var text2 = folderDialog.ShowDialog() == true ? folderDialog.Items.Select(x => x.Path).FirstOrDefault() : null;
                    if (!string.IsNullOrEmpty(text2))
                    {
                        // Normalising to exactly one trailing separator makes "C:\Out" and
                        // "C:\Out\" both become "C:\Out\", so the prefix test below cannot match a
                        // sibling such as "C:\Output\a.txt".
                        var folder = Path.TrimEndingDirectorySeparator(Path.GetFullPath(text2)) + Path.DirectorySeparatorChar;
                        foreach (var attachment2 in array)
                        {
                            var target = Path.GetFullPath(Path.Combine(folder, attachment2.Name));
                            // Skips names that resolve outside the chosen folder, such as
                            // "..\a.txt", and names that resolve to the folder itself, such as an
                            // empty name.
                            if (!target.StartsWith(folder, StringComparison.OrdinalIgnoreCase) || target.Length == folder.Length)
                            {
                                continue;
                            }

                            attachment2.SaveToFile(target);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure on one attachment stops the loop, so the attachments after it are not
                // saved.
                Log.Error(e, IdentifyProResources.IdentifyPro_Attachments_SaveAs_Error);
            }
            finally
            {
                StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
            }
        }, null);

        /// <summary>
        /// Returns the helper's task without awaiting it, so the caller receives its success flag.
        /// </summary>
        internal Task<bool> UpdateAttachment(AttachmentViewModel attachmentVM, Action callback = null)
        {
            AttachmentContent attachment = attachmentVM.Model;
            return AttachmentsHelper.UpdateAttachmentAsync(_parent.Model, attachment);
        }
    }
}
