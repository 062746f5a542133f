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
using AttachmentsHelper = SoldeVik.Attachments.Attachments;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed class AttachmentsViewModel : ObjectInfoViewModel
    {
        private bool _isEnabled;
        private ICommand _enableAttachmentsCommand;
        private ICommand _addAttachmentsCommand;
        private ICommand _deleteAttachmentsCommand;
        public ICommand _saveAttachmentsCommand;

        public AttachmentsViewModel(IdentifyObjectViewModel parent)
            : base(parent, Strings.TabAttachments)
        {
            _isSupported = AttachmentsHelper.SupportsAttachmentsKind(_parent.Model.Feature);

            _ = UpdateIsEnabledAsync();
            Attachments = AsyncProperties.AsyncPropertyFactory.CreateAsyncProperty<ObservableCollection<AttachmentViewModel>>(async () =>
            {
                var attachmentsVM = new ObservableCollection<AttachmentViewModel>();
                var attachments = await AttachmentsHelper.GetAttachmentsAsync(_parent.Model);
                if (attachments != null)
                {
                    foreach (var attachment in attachments)
                    {
                        attachmentsVM.Add(new AttachmentViewModel(attachment, this));
                    }

                    Title = string.Format(Strings.TabAttachmentsCount, attachmentsVM.Count);
                }

                return attachmentsVM;
            }, null);
        }

        public override bool IsEditable => AttachmentsHelper.IsEditable(_parent.Model);

        public AsyncProperties.AsyncProperty<ObservableCollection<AttachmentViewModel>> Attachments { get; }

        public void Reload()
        {
            var hasLoaded = _parent.HasLoaded;
            AsyncPropertyCanceller.Cancel(hasLoaded);

            if (DisplayHelper.IsVisible(Display(this)))
            {
                DisplayHelper.Refresh(Display(this));
            }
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
                if (await AttachmentsHelper.IsEditableAsync(_parent.Model))
                {
                    Title = string.Format(Strings.TabAttachmentsCount, 0);
                }
            }
            catch (Exception e)
            {
                Log.Error(Strings.ErrorEnableAttachments, e);
            }
            finally
            {
                _ = UpdateIsEnabledAsync();
            }
        }, null, false);

        public ICommand AddAttachmentsCommand => _addAttachmentsCommand ??= AsyncCommandFactory.CreateAsyncCommand(async delegate
        {
            try
            {
                var array = Common.GetOpenItemDialogs(Strings.TabAttachments, "Select one or more click items", null, multiselect: true);
                if (array != null && array.Length != 0)
                {
                    Statistics.RecordStart(Strings.StatsCountClick, Statistics.StatisticsPropertyType.AddAttachments);
                    await AttachmentsHelper.AddAttachmentsAsync(_parent.Model, array);
                }
            }
            catch (Exception e)
            {
                Log.Error(Strings.ErrorAddAttachments, e);
            }
            finally
            {
                Statistics.RecordEnd(Strings.StatsCountClick, false);
            }
        }, null, false);

        public ICommand DeleteAttachmentsCommand => _deleteAttachmentsCommand ??= CommandBase.CreateAsyncCommand<IReadOnlyList<object>>(async delegate (IReadOnlyList<object> items)
        {
            try
            {
                if (items != null && items.Count != 0)
                {
                    Statistics.RecordStart(Strings.StatsCountClick, Statistics.StatisticsPropertyType.DeleteAttachments);
                    IEnumerable<AttachmentViewModel> enumerable = items.OfType<AttachmentViewModel>();
                    await AttachmentsHelper.DeleteAttachmentsAsync(_parent.Model, (from x in enumerable
                                                                                   select x.Model).ToArray());
                }
            }
            catch (Exception e)
            {
                Log.Error(Strings.ErrorDeleteAttachments, e);
            }
            finally
            {
                Statistics.RecordEnd(Strings.StatsCountClick, false);
            }
        }, null, null, false);

        public ICommand SaveAttachmentsCommand => _saveAttachmentsCommand ??= CommandBase.CreateCommand2<IReadOnlyList<object>>(delegate (IReadOnlyList<object> items)
        {
            try
            {
                if (items == null || items.Count == 0)
                {
                    return;
                }

                Statistics.RecordStart(Strings.StatsCountClick, Statistics.StatisticsPropertyType.Save);
                AttachmentContent[] array = items.OfType<AttachmentViewModel>().Select(x => x.Model).ToArray();
                if (array.Length == 1)
                {
                    AttachmentContent attachment = array[0];
                    var text = Common.GetSaveItemDialog(Strings.TabAttachments, "Attachment|*", null, attachment.Name);
                    if (!string.IsNullOrEmpty(text))
                    {
                        attachment.SaveAs(text);
                    }
                }
                else
                {
                    var text2 = Common.GetFolderPickerDialog(Strings.TabAttachments, "Attachment|*");
                    if (!string.IsNullOrEmpty(text2))
                    {
                        var folder = Path.TrimEndingDirectorySeparator(Path.GetFullPath(text2)) + Path.DirectorySeparatorChar;
                        foreach (var attachment2 in array)
                        {
                            var target = Path.GetFullPath(Path.Combine(folder, attachment2.Name));
                            if (!target.StartsWith(folder, StringComparison.OrdinalIgnoreCase) || target.Length == folder.Length)
                            {
                                continue;
                            }

                            attachment2.SaveAs(target);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(Strings.ErrorSaveAttachments, e);
            }
            finally
            {
                Statistics.RecordEnd(Strings.StatsCountClick, false);
            }
        }, null);

        internal Task<bool> UpdateAttachment(AttachmentViewModel attachmentVM, Action callback = null)
        {
            AttachmentContent attachment = attachmentVM.Model;
            return AttachmentsHelper.UpdateAttachmentAsync(_parent.Model, attachment);
        }
    }
}
