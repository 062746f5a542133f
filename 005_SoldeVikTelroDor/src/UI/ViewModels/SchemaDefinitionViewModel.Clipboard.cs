/*
 * Provides add, copy, cut, paste, delete and save-to-file commands for the schema's list of field
 * view models. Copy and cut serialize the selected fields' models as a DatasetDescriptor JSON
 * string and put it on the clipboard under a custom format. Paste reads that string back and
 * inserts the fields after the last selected one. Cut and delete set _internalDeletingInProgress
 * while removing from _fields and clear it in a finally block. They revalidate the list only when
 * something was actually removed, and each command then records a statistics entry through
 * SingletonHolder2255.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed partial class SchemaDefinitionViewModel : BaseValidationViewModel, IDisposable, GongSolutions.Wpf.DragDrop.IDropTarget, IFieldHelper
    {
        /// <summary>
        /// Returns null when adding is not allowed or the model could not be built. With a
        /// template, the copy is inserted directly after the template; without one, a default field
        /// is appended.
        /// </summary>
        public FieldDescriptorViewModel AddNewField(FieldDescriptorViewModel fieldTemplate = null)
        {
            if (!CanAddNewField())
                return null;

            FieldDescriptorEx fieldModel;
            int index = -1;

            if (fieldTemplate != null)
            {
                index = _fields.IndexOf(fieldTemplate);
                // The JSON round-trip produces a separate model, so later edits to the new field
                // do not change the template's model.
                fieldModel = JsonHelper.FromJson<FieldDescriptorEx>(JsonHelper.ToJsonString(fieldTemplate.Model, null), null);
                // The copy keeps the template's other settings but is not bound to the template's
                // value source or source field.
                fieldModel.ValueSource = FieldValueSourceType.None;
                fieldModel.SourceFieldName = null;
            }
            else
            {
                fieldModel = new FieldDescriptorEx()
                {
                    Name = DefaultFieldName,
                    Alias = DefaultFieldName,
                    Type = DefaultFieldType,
                };
            }

            if (fieldModel == null)
                return null;

            var newField = new FieldDescriptorViewModel(fieldModel, false);
            newField.SetSourceFields(_sourceFields);

            // For example, a template at index 2 gives insert index 3. A template missing from
            // _fields gives IndexOf -1 and falls through to appending at the end.
            int insertIndex = (index >= 0) ? index + 1 : _fields.Count;

            InsertFieldDescriptor(insertIndex, newField);
            SelectedField = newField;

            ValidateFields(_fields);
            SingletonHolder2255.RecordStart("", StatisticsPropertyType.AddField);

            return newField;
        }

        /// <summary>
        /// Any non-empty IList passes, but only FieldDescriptorViewModel items are copied, so a
        /// list holding none of them puts an empty field set on the clipboard.
        /// </summary>
        public bool CanCopy(object obj) => (obj is IList list) && list.Count > 0;

        public void Copy(object obj)
        {
            if (!CanCopy(obj))
                return;

            var items = obj as IList;
            if (items == null)
                return;

            try
            {
                List<FieldDescriptorEx> fieldDescriptors = items.OfType<FieldDescriptorViewModel>().Select(x => x.Model).ToList();
                CopyToClipboard(fieldDescriptors);

                SingletonHolder2255.RecordStart("", StatisticsPropertyType.CopyFields);
            }
            catch (Exception e)
            {
                // Failures, including clipboard errors, are reported through Messages instead of
                // being thrown to the caller.
                Messages.SetErrors(string.Empty, e.Message);
            }
        }

        public bool CanCut(object obj) => (obj is IList list) && list.Count > 0;

        public void Cut(object obj)
        {
            if (!CanCut(obj))
                return;

            var items = obj as IList;
            if (items == null)
                return;

            var fields = items.OfType<FieldDescriptorViewModel>().ToList();
            var fieldDescriptors = fields.Select(x => x.Model).ToList();

            var removedFields = new List<FieldDescriptorViewModel>();
            try
            {
                // The clipboard is written before anything is removed, so if serialization or
                // clipboard access throws, the list stays unchanged.
                CopyToClipboard(fieldDescriptors);
                _internalDeletingInProgress = true;

                // Fields that are not removable are still copied to the clipboard but remain in
                // the list.
                foreach (var f in fields.Where(f=>f.Removable)) 
                {
                    if (_fields.Remove(f))
                        removedFields.Add(f);
                }
                if (removedFields.Count > 0)
                    ValidateFields(_fields);

                SingletonHolder2255.RecordStart("", StatisticsPropertyType.CutFields);
            }
            catch (Exception e)
            {
                Messages.SetErrors(string.Empty, e.Message);
            }
            finally
            {
                // Resetting here keeps the flag from staying set when copying or removal throws.
                _internalDeletingInProgress = false;
            }
        }

        public bool CanPaste(object obj)
        {
            try
            {
                // WPF clipboard calls can throw when another process holds the clipboard, so any
                // failure reports an error and disables pasting.
                return Clipboard.ContainsData(ClipboardFieldsFormatName);
            }
            catch (Exception e)
            {
                Messages.SetErrors(string.Empty, e.Message);
            }
            return false;
        }

        public FieldDescriptorViewModel[] Paste(object obj)
        {
            if (!CanPaste(obj))
                return null;

            try
            {
                var fieldDescriptors = LoadFromClipboard();

                // The insertion point follows the last selected item in the selection's order, not
                // its position in _fields.
                FieldDescriptorViewModel lastField = (obj as IList)?.OfType<FieldDescriptorViewModel>().LastOrDefault();
                int index = _fields.Count;
                // Math.Min caps the index at the list count. A selected field not found in _fields
                // gives -1 + 1 = 0, so the fields are inserted at the start.
                int insertIndex = (lastField != null) ? (Math.Min(_fields.IndexOf(lastField) + 1, index)) : index;

                SingletonHolder2255.RecordStart("", StatisticsPropertyType.PasteFields);
                // Source lookup is disabled for pasted fields.
                var addedFields = InsertFields(insertIndex, fieldDescriptors, searchSources: false, searchExactSources: false);

                return addedFields;

            }
            catch (Exception e)
            {
                Messages.SetErrors(string.Empty, e.Message);
            }
            return null;
        }

        /// <summary>
        /// Accepts either a single field or a list. A list qualifies when at least one of its
        /// fields is removable.
        /// </summary>
        public bool CanDelete(object obj)
        {
            var field = obj as FieldDescriptorViewModel;
            if (field != null)
                return field.Removable;

            var items = obj as IList;
            if (items == null)
                return false;

            return items.OfType<FieldDescriptorViewModel>().Any(x => x.Removable);
        }

        public void Delete(object obj)
        {
            if (!CanDelete(obj))
                return;

            var removedFields = new List<FieldDescriptorViewModel>();
            try
            {
                _internalDeletingInProgress = true;

                var field = obj as FieldDescriptorViewModel;
                if (field != null)
                {
                    if (field.Removable && _fields.Remove(field))
                        removedFields.Add(field);
                }
                else
                {
                    var items = obj as IList;
                    // The removable fields are copied into an array first, so removal does not run
                    // while the selection is being enumerated.
                    var fields = (items != null) ? items.OfType<FieldDescriptorViewModel>().Where(f => f.Removable).ToArray() : null;
                    if (fields != null)
                    {
                        for (int i = 0; i < fields.Length; i++)
                        {
                            FieldDescriptorViewModel f = fields[i];
                            if (_fields.Remove(f))
                                removedFields.Add(f);
                        }
                    }
                }

                if (removedFields.Count > 0)
                    ValidateFields(_fields);

                // Delete has no catch block, so exceptions reach the caller after the flag has
                // been reset.
                SingletonHolder2255.RecordStart("", StatisticsPropertyType.RemoveFields);
            }
            finally
            {
                _internalDeletingInProgress = false;
            }
        }

        private void CopyToClipboard(IEnumerable<FieldDescriptorEx> fields)
        {
            // Setting the data object with copy false means the data is not kept on the clipboard
            // after the application exits.
            Clipboard.Clear();
            string data = JsonHelper.ToJsonString(new DatasetDescriptor() { Fields = fields.ToArray() }, null);
            var df = DataFormats.GetDataFormat(ClipboardFieldsFormatName);
            var obj = new DataObject();
            obj.SetData(df.Name, data, false);
            Clipboard.SetDataObject(obj, false);
        }

        private FieldDescriptorEx[] LoadFromClipboard()
        {
            // The content read here is the JSON string written by CopyToClipboard. When the format
            // is absent or empty, null is returned.
            string xml = Clipboard.GetData(ClipboardFieldsFormatName) as string;
            if (string.IsNullOrEmpty(xml))
                return null;

            DatasetDescriptor items = JsonHelper.FromJson<DatasetDescriptor>(xml, null);
            return items.Fields;
        }

        /// <summary>
        /// Writes the same DatasetDescriptor JSON as the clipboard, replacing any existing file at
        /// the path.
        /// </summary>
        internal void SaveToFile(string path, IEnumerable<FieldDescriptorEx> fields)
        {
            if (File.Exists(path))
                File.Delete(path);

            DatasetDescriptor dataset = new() { Fields = fields.ToArray() };
            string xml = JsonHelper.ToJsonString(dataset, null);
            File.WriteAllText(path, xml);

            SingletonHolder2255.RecordStart("", StatisticsPropertyType.SaveSchema);
        }
    }
}
