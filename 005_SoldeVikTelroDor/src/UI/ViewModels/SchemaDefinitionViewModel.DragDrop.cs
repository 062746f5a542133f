/*
 * Reorders the schema's field list, keeps the geometry field's coordinate system in step with a
 * pending spatial reference, and answers field-type and field-limit queries for the editor. Drag
 * and drop and the move up/down commands all reorder `_fields` in place with `Move`, then count
 * one `MoveFields` statistic. `CanMoveTo` both enables the move commands and guards their
 * implementations. `WorkspaceHelper` supplies the supported property types and the field limit;
 * when it is null, adding a field is always allowed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using GongSolutions.Wpf.DragDrop;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Utilities;
using RelayCommand = SoldeVik.TelroDor.Internal.RelayCommand2;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    using ModifyTable;
    using Tools.ModifyTable;
using SoldeVik.TelroDor.Tools.ModifyTable;

    public sealed partial class SchemaDefinitionViewModel :
        BaseValidationViewModel,
        IDisposable,
        IDropTarget,
        IFieldHelper
    {
        /// <summary>
        /// Stores the reference for later geometry fields and applies it to the first geometry
        /// field found. A null reference makes that field fall back to its model's own geometry
        /// definition, which may itself be null.
        /// </summary>
        internal void UpdateSpatialReference(
            ISpatialReference coordinateSystem)
        {
            _newCoordinateSystem = coordinateSystem;

            var fieldGeo = _fields.FirstOrDefault(
                f => f.TypeProperty.Value == FieldType.Geometry);
            if (fieldGeo != null)
            {
                // note that fields.Count > 0 because we found a geometry field
                FieldCoordinateSystemViewModel cs = fieldGeo.CoordinateSystemProperty;
                cs.Value = _newCoordinateSystem ??
                                      fieldGeo.Model.GeometryDef?.SpatialReference;
            }
        }

        /// <summary>
        /// Applies the stored reference only when one was set, so the field keeps its current value
        /// otherwise.
        /// </summary>
        private void UpdateSpatialReference(FieldDescriptorViewModel geometryField)
        {
            if (_newCoordinateSystem != null)
            {
                geometryField.CoordinateSystemProperty.Value = _newCoordinateSystem;
            }
        }

        void IDropTarget.DragEnter(IDropInfo dropInfo)
        {
        }

        void IDropTarget.DragOver(IDropInfo dropInfo)
        {
            // `Move` allows reordering and `Scroll` lets the list auto-scroll while dragging. The
            // `Insert` adorner draws a line between items rather than highlighting the target.
            dropInfo.Effects = DragDropEffects.Move | DragDropEffects.Scroll;
            dropInfo.DropTargetAdorner = DropTargetAdorners.Insert;
        }

        void IDropTarget.DragLeave(IDropInfo dropInfo)
        {
        }

        void IDropTarget.Drop(IDropInfo dropInfo)
        {
            // The dragged data may be a single field or a collection, such as a multi-selection.
            // Anything else ends the drop.
            IEnumerable fields = null;

            if (dropInfo.Data is FieldDescriptorViewModel data)
            {
                fields = new[] { data };
            }
            else if (dropInfo.Data is IEnumerable enumerable)
            {
                fields = enumerable;
            }

            if (fields == null)
            {
                return;
            }

            // A drop onto anything other than a field that belongs to this list is ignored.
            if (dropInfo.TargetItem is not FieldDescriptorViewModel targetField)
            {
                return;
            }

            int dropFieldIndex = _fields.IndexOf(targetField);
            if (dropFieldIndex < 0)
            {
                return;
            }

            // Sorting by current index keeps the dragged fields in their original relative order
            // once placed.
            var tuples = fields.OfType<FieldDescriptorViewModel>()
                .Select(x => Tuple.Create(_fields.IndexOf(x), x))
                .OrderBy(x => x.Item1)
                .ToArray();

            int insertIndex = dropFieldIndex;
            for (int i = 0, n = tuples.Length; i < n; ++i)
            {
                var tuple = tuples[i];
                // Re-read on every pass because earlier moves in this loop shift positions.
                int treeIndex = _fields.IndexOf(tuple.Item2);

                // "insertIndex" will be the place where we want to move the items
                if (dropInfo.InsertPosition.HasFlag(RelativeInsertPosition.BeforeTargetItem))
                {
                    // When the item sits above the target, removing it shifts the target up one.
                    // For example, with A,B,C,D and A dropped before C (index 2), insertIndex
                    // becomes 1, and Move(0,1) gives B,A,C,D.
                    insertIndex = (dropFieldIndex > treeIndex)
                        ? (insertIndex - 1)
                        : insertIndex;
                }
                else if (dropInfo.InsertPosition.HasFlag(RelativeInsertPosition.AfterTargetItem))
                {
                    // An item below the target goes one past it. For example, with A,B,C,D and D
                    // dropped after A (index 0), insertIndex becomes 1, and Move(3,1) gives
                    // A,D,B,C.
                    insertIndex = (treeIndex > dropFieldIndex)
                        ? (insertIndex + 1)
                        : insertIndex;
                }

                // the index may fall outside the collection so it needs to be clamped
                var index = insertIndex;
                // Move needs both indices inside 0..Count-1, so the computed position is pinned to
                // that range.
                if (index < 0)
                {
                    index = 0;
                }

                if (index > _fields.Count - 1)
                {
                    index = _fields.Count - 1;
                }

                if (treeIndex != index)
                {
                    _fields.Move(treeIndex, index);
                }

                // The insertion point advances so the next dragged field lands directly after the
                // one just placed.
                if (dropInfo.InsertPosition.HasFlag(RelativeInsertPosition.BeforeTargetItem))
                {
                    insertIndex = index + 1;
                }
                else if (dropInfo.InsertPosition.HasFlag(RelativeInsertPosition.AfterTargetItem))
                {
                    insertIndex = index;
                }
            }

            // Counted once per drop, however many fields moved, even if none changed position.
            StatisticsManager.IncreaseValue(string.Empty, StatisticsPropertyType.MoveFields);
        }

        public ICommand MoveUpCommand
        {
            get
            {
                // Created lazily and cached. The command parameter is cast to IList, and a null
                // parameter leaves the command disabled through CanMoveTo.
                return _moveUpCmd ?? (_moveUpCmd = new RelayCommand(
                           x => MoveUpImpl((IList) x),
                           x => CanMoveTo((IList) x, 0)));
            }
        }

        public ICommand MoveDownCommand
        {
            get
            {
                return _moveDownCmd ?? (_moveDownCmd = new RelayCommand(
                           x => MoveDownImpl((IList) x),
                           x => CanMoveTo((IList) x, _fields.Count - 1)));
            }
        }

        /// <summary>
        /// Refuses the move if any selected field already sits at the boundary index, so a block of
        /// fields is never partly moved against the edge. It also refuses a null selection, a list
        /// of one field or fewer, or a selection with no field descriptors.
        /// </summary>
        private bool CanMoveTo(IList fields, int index)
        {
            if (fields == null)
            {
                return false;
            }

            if (_fields.Count <= 1)
            {
                return false;
            }

            var ffields = fields.OfType<FieldDescriptorViewModel>().ToList();
            if (ffields.Count == 0)
            {
                return false;
            }

            foreach (FieldDescriptorViewModel field in ffields)
            {
                if (_fields.IndexOf(field) == index)
                {
                    return false;
                }
            }

            return true;
        }

        private void MoveUpImpl(IList fields)
        {
            if (!CanMoveTo(fields, 0))
            {
                return;
            }

            // Ascending order moves the topmost field first into the slot above it. For example,
            // selected indexes 2 and 3 become Move(2,1) then Move(3,2), which keeps the pair
            // adjacent.
            foreach (int ix in fields.OfType<FieldDescriptorViewModel>().Select(
                    f => _fields.IndexOf(f))
                .OrderBy(i => i).ToList())
            {
                _fields.Move(ix, ix - 1);
            }

            StatisticsManager.IncreaseValue(string.Empty, StatisticsPropertyType.MoveFields);
        }

        private void MoveDownImpl(IList fields)
        {
            if (!CanMoveTo(fields, _fields.Count - 1))
            {
                return;
            }

            // Descending order mirrors the move-up case: the lowest field moves first, so
            // neighbours never swap with each other.
            foreach (int ix in fields.OfType<FieldDescriptorViewModel>()
                .Select(f => _fields.IndexOf(f))
                .OrderByDescending(i => i)
                .ToList())
            {
                _fields.Move(ix, ix + 1);
            }

            StatisticsManager.IncreaseValue(string.Empty, StatisticsPropertyType.MoveFields);
        }

        public void RefreshAvailableFieldTypes()
        {
            using IEnumerator<FieldDescriptorViewModel> enumerator = _fields.GetEnumerator();
            // Refreshing each field's type view makes it rebuild its list of offered types.
            while (enumerator.MoveNext())
            {
                ICollectionView view =
                    enumerator.Current.TypeProperty.Types;
                view.Refresh();
            }
        }

        public bool GetSupportedFieldPropertyTypes(
            FieldType fieldType,
            out IEnumerable<FieldPropertyType> supportedFieldPropertyTypes)
        {
            // Returns false when there is no helper or it yields no types.
            supportedFieldPropertyTypes =
                WorkspaceHelper?.GetFieldPropertyTypes(fieldType);
            return (supportedFieldPropertyTypes != null);
        }

        public bool CanAddNewField()
        {
            // A new field is allowed only while the helper's limit exceeds the current count. For
            // example, a FieldCount of 5 with 5 fields gives false.
            return
                WorkspaceHelper == null
                || WorkspaceHelper.FieldCount > _fields.Count;
        }

        /// <summary>
        /// Returns a field to use as a template. A field whose type is unique is refused. For a
        /// list, only the last field descriptor is considered, so a unique last field gives null
        /// even when earlier ones would qualify.
        /// </summary>
        public static FieldDescriptorViewModel GetFieldTemplate(object obj)
        {
            if (obj is FieldDescriptorViewModel field)
            {
                if (FieldTypeUtils.IsFieldUnique(field.TypeProperty.Value))
                {
                    return null;
                }

                return field;
            }

            if (obj is IList list)
            {
                FieldDescriptorViewModel last = list.OfType<FieldDescriptorViewModel>().LastOrDefault();

                if (last == null)
                {
                    return null;
                }
                else if (!FieldTypeUtils.IsFieldUnique(last.TypeProperty.Value))
                {
                    return last;
                }
            }
            return null;
        }
    }
}
