/*
 * Adds field descriptors to the schema's editable field list while keeping per-type limits and
 * naming conventions. AppendFields passes a batch to InsertFields, which calls TryInsertField for
 * each entry. TryInsertField rejects types the workspace or the current list does not allow, wraps
 * the field in an editable view model and can link it to a matching read-only source field.
 * InsertFieldDescriptor then names the field, refreshes its type filter and puts it into _fields.
 * Source matching uses whatever InitializeSourceFields last loaded into _sourceFields.
 */
using GongSolutions.Wpf.DragDrop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed partial class SchemaDefinitionViewModel : BaseValidationViewModel, IDisposable, IDropTarget, IFieldHelper
    {
        private void InitializeSourceFields(IEnumerable<FieldDescriptorEx> sourceFields)
        {
            // The list is emptied before the null check, so a null argument leaves no source
            // fields rather than keeping the old ones.
            _sourceFields.Clear();

            if (sourceFields == null) return;

            _sourceFields.AddRange(sourceFields.Select(x => new FieldDescriptorViewModel(x, isReadOnly: true)));
        }

        /// <summary>
        /// Returns the position a field of this type should take: 0 for OID, and for Geometry 1
        /// when an OID field is already first, otherwise 0. Any other type goes at the end; with
        /// [OID, Name] a Geometry field gets 1 and a Text field gets 2.
        /// </summary>
        private int GetInsertIndex(FieldDescriptorEx field)
        {
            var index = _fields.Count;

            // By convention, place ObjectID field at the top
            if (field.Type == FieldType.OID)
            {
                index = 0;
            }
            // By convention, place Shape field right after the ObjectID field, or at the top
            else if (field.Type == FieldType.Geometry)
            {
                index = (_fields.Any() && (_fields[0].TypeProperty.Value == FieldType.OID)) ? 1 : 0;
            }

            return index;
        }

        /// <summary>
        /// Inserts at the end of the list and returns only the fields that were actually added, in
        /// input order; a null array yields null.
        /// </summary>
        public System.Collections.Generic.IReadOnlyList<FieldDescriptorViewModel> AppendFields(FieldDescriptorEx[] fields, bool searchSources, bool searchExactSources)
        {
            return InsertFields(
                index: _fields.Count,
                fields,
                searchSources,
                searchExactSources
            );
        }

        private FieldDescriptorViewModel[] InsertFields(int index, FieldDescriptorEx[] fields, bool searchSources, bool searchExactSources)
        {
            if (fields == null) return null;

            var fieldsVM = new List<FieldDescriptorViewModel>(fields.Length);

            for (var i = 0; i < fields.Length; i++)
            {
                var field = fields[i];
                // On success the new view model sits exactly at index, so the post-increment keeps
                // the batch in input order. For example, from index 3 with the second of three
                // fields rejected, the first lands at 3 and the third at 4.
                if (TryInsertField(index, field, searchSources, searchExactSources))
                {
                    fieldsVM.Add(_fields[index++]);
                }
            }

            // Only the newly added fields are validated here.
            ValidateFields(fieldsVM);

            return fieldsVM.ToArray();
        }

        private bool TryInsertField(int index, FieldDescriptorEx field, bool searchSource, bool searchExactSource)
        {
            if (field == null) return false;

            // Never add field types the schema does not support
            FieldType fieldType = field.Type;
            // With no WorkspaceHelper this check is skipped, and only the per-type limits below
            // apply.
            if ((WorkspaceHelper != null) && (!WorkspaceHelper.SupportsFieldType(fieldType)))
            {
                return false;
            }
            if (!CanAddFieldWithType(fieldType))
            {
                return false;
            }

            // Create a new FieldDescriptorViewModel with the populated Field.
            var obj = new FieldDescriptorViewModel(field, isReadOnly: false);

            // The source list is attached even when no source lookup is requested.
            obj.SetSourceFields(_sourceFields);

            if (searchSource)
            {
                // Look for the matching field in the _sourceFields list.
                // If the source exact flag is set, only a field taking its values from a source field is looked up by that source field.
                // Otherwise the field is looked up by its own name.
                if (((_sourceFields != null) && (_sourceFields.Count > 0)))
                {
                    // In exact mode only fields whose values come from a source field get a
                    // SourceField, matched by SourceFieldName. Others keep the constructor's
                    // default. In the other mode every field is matched by its own name.
                    if (searchExactSource)
                    {
                        if (field.ValueSource == FieldValueSourceType.Field)
                        {
                            obj.SourceField = FindSourceField(field.SourceFieldName, fieldType, _sourceFields);
                        }
                    }
                    else
                    {
                        obj.SourceField = FindSourceField(field.Name, fieldType, _sourceFields);
                    }
                }
            }

            // Insert the new populated FieldDescriptorViewModel into the collection.
            InsertFieldDescriptor(index, obj);

            return true;
        }

        private void InitField(FieldDescriptorViewModel fieldDescriptorVM)
        {
            // Links the view model to this instance for validation and change notification.
            // ClearField undoes both steps, so the two calls must stay paired.
            fieldDescriptorVM.Validator = this;

            fieldDescriptorVM.FieldChanged += HandleFieldChanged;
        }

        private void ClearField(FieldDescriptorViewModel fieldDescriptorVM)
        {
            fieldDescriptorVM.Validator = null;

            fieldDescriptorVM.FieldChanged -= HandleFieldChanged;
        }

        private void RaiseSchemaChanged()
        {
            // Copying to a local means the null check and the call use the same delegate.
            var handler = schemaChangedHandler;
            if (handler == null) return;

            handler(this, new SchemaChangedEventArgs());
        }

        /// <summary>
        /// Each of these properties scans the whole list on every call.
        /// </summary>
        private bool HasOIDField { get => _fields.Any(f => f.TypeProperty.Value == FieldType.OID); }
        private bool HasShapeField { get => _fields.Any(f => f.TypeProperty.Value == FieldType.Geometry); }
        private bool HasRasterField { get => _fields.Any(f => f.TypeProperty.Value == FieldType.Raster); }
        private bool HasGlobalIDField { get => _fields.Any(f => f.TypeProperty.Value == FieldType.GlobalID); }

        /// <summary>
        /// Allows at most one field each of OID, Geometry, GlobalID and Raster. Geometry also needs
        /// CanUseGeometryField. Every other type is always accepted.
        /// </summary>
        private bool CanAddFieldWithType(FieldType fieldType)
        {
            switch (fieldType)
            {
                case FieldType.OID:
                    {
                        if (HasOIDField) return false;
                        break;
                    }
                case FieldType.Geometry:
                    {
                        if (HasShapeField || !CanUseGeometryField) return false;
                        break;
                    }
                default:
                    break;
            }
            if (fieldType == FieldType.GlobalID)
            {
                if (HasGlobalIDField) return false;
            }
            if (fieldType == FieldType.Raster)
            {
                if (HasRasterField) return false;
            }
            return true;
        }

        private void InsertFieldDescriptor(int index, FieldDescriptorViewModel field)
        {
            var fieldType = field.TypeProperty.Value;

            // By convention, ObjectID field takes the schema's ObjectID field name, or OBJECTID.
            if (fieldType == FieldType.OID)
            {
                // The OID, Shape and GlobalID branches set a fixed name without any uniqueness
                // check against existing fields.
                field.NameProperty.Value = WorkspaceHelper?.ObjectIdFieldName ?? "OBJECTID";
            }
            // By convention, Shape field takes the schema's Shape field name, or Shape.
            else if (fieldType == FieldType.Geometry)
            {
                field.NameProperty.Value = WorkspaceHelper?.ShapeFieldName ?? "Shape";
            }
            // By convention, GlobalID field is always named GlobalID.
            else if (fieldType == FieldType.GlobalID)
            {
                field.NameProperty.Value = "GlobalID";
            }
            else if (WorkspaceHelper != null)
            {
                // The workspace validates all names as a group, so the existing models come first
                // and the new one is appended last. This makes the final result the one that
                // belongs to the new field.
                var sibblings = new List<FieldDescriptorEx>();

                sibblings.AddRange(_fields.Select(x => x.Model));
                sibblings.Add(field.Model);

                // The new field is the last one validated
                var validation = WorkspaceHelper.ValidateFieldName(sibblings).Last();
                if (!validation.IsValid)
                {
                    // The name is replaced only when the workspace reports it invalid.
                    field.NameProperty.Value = validation.ValidFieldName;
                }
            }
            else
            {
                // Make sure the FieldDescriptorViewModel has a unique name in
                // relation to the other FieldDescriptorViewModels already in the list.
                field.NameProperty.Value = FieldNameValidator.MakeUniqueName(field.NameProperty.Value,
                    _fields.Select(x => x.NameProperty.Value.ToUpper()), int.MaxValue, StringComparer.OrdinalIgnoreCase
                );
            }

            // Refreshing before insertion means the field's type filter and properties are current
            // by the time it becomes visible in _fields.
            RefreshFieldProperties(field);

            // Handle the Shape length and area fields.
            if (fieldType == FieldType.Geometry)
            {
                SetShapeAreaAndLength(field);
            }

            // Insertion comes last, so the naming steps above never compared the field with
            // itself.
            _fields.Insert(index, field);
        }

        private void RefreshFieldProperties()
        {
            foreach (var field in _fields)
            {
                RefreshFieldProperties(field);
            }
        }

        private void RefreshFieldProperties(FieldDescriptorViewModel field)
        {
            var sourceType = field.TypeProperty;

            // Refresh the Type combobox filter
            var view = sourceType.Types;
            if (view.CanFilter)
            {
                // Each field gets its own filter that captures its TypeProperty, so which types
                // are offered depends on that field's current type.
                view.Filter = GetFieldTypeFilter(sourceType);
            }

            field.RefreshProperties();
        }
        
        /// <summary>
        /// For a field still of type Unknown, every type is offered, except OID when
        /// _userDefinedFields is set. Once a type is chosen, Geometry, Raster, Blob, XML, OID and
        /// GUID are hidden and any other type stays listed. So a typed field can never be switched
        /// to one of those six from the combo box.
        /// </summary>
        private Predicate<object> GetFieldTypeFilter(FieldTypeViewModel typeProperty)
        {
            return (item) =>
            {
                // Assumes every item in the view is an EnumUIItem<FieldType>; any other item
                // throws InvalidCastException.
                var value = ((EnumUIItem<FieldType>)item).RealValue;

                if ((typeProperty != null) && (typeProperty.Value == FieldType.Unknown))
                { 
                    if (_userDefinedFields)
                    {
                        if (value == FieldType.OID)
                        {
                            return false;
                        }
                    }
                    return true;
                }

                if (value == FieldType.Geometry)
                {
                    return false;
                }

                if (
                    (value == FieldType.Raster)
                    ||
                    (value == FieldType.Blob)
                    ||
                    (value == FieldType.XML)
                    ||
                    (value == FieldType.OID)
                    ||
                    (value == FieldType.GUID)
                    )
                {
                    return false;
                }

                return true;
            };
        }

        /// <summary>
        /// Each field is unhooked before the list is emptied, so removed view models no longer
        /// raise FieldChanged into this instance. No schema-changed event is raised here.
        /// </summary>
        public void Clear()
        {
            foreach (var field in _fields)
            {
                ClearField(field);
            }

            _fields.Clear();
        }
    }
}
