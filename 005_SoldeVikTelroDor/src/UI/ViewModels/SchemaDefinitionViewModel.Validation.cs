/*
 * Loads a field list from a JSON schema file and keeps each field's validation messages current as
 * the field collection and individual field properties change. Added fields are initialized and
 * fully validated, removed fields are cleared, and a property change revalidates only that
 * property; both handlers then raise the schema-changed notification. Name checks read
 * _validationResults, a per-field list refreshed by UpdateValidation from WorkspaceHelper and
 * looked up by each field's index in _fields. Source-field checks compare the source field's type
 * with the types the destination type can be converted from.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using GongSolutions.Wpf.DragDrop;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;
using IFieldHelper = SoldeVik.TelroDor.UI.ViewModels.ModifyTable.IFieldHelper;
using SoldeVik.TelroDor.Fields;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed partial class SchemaDefinitionViewModel : BaseValidationViewModel, IDisposable, IDropTarget, IFieldHelper
{
    /// <summary>
    /// Environment variables in the path are expanded before reading, so a path such as
    /// "%TEMP%\schema.json" resolves first; a null path becomes empty and is rejected with an
    /// ArgumentException.
    /// </summary>
    internal FieldDescriptorEx[] LoadFromFile(string path)
    {
        var fullpath = Environment.ExpandEnvironmentVariables(path ?? string.Empty);
        if (string.IsNullOrWhiteSpace(fullpath))
            throw new ArgumentException(ModifyTableResources.SchemaDefinition_Load_Error_EmptyFile);

        var descriptor = JsonHelper.FromJson<DatasetDescriptor>(System.IO.File.ReadAllText(fullpath), null);
        // A null descriptor, an empty Version or a null Fields array are all reported with the
        // same invalid-file message.
        if (descriptor == null || string.IsNullOrEmpty(descriptor.Version) || descriptor.Fields == null)
            throw new ArgumentException(ModifyTableResources.SchemaDefinition_Load_Error_Invalid);

        var category = descriptor.Version;
        // Only the Version that a newly constructed DatasetDescriptor carries by default is
        // accepted; any other version string is rejected.
        if (category != new DatasetDescriptor().Version)
            throw new ArgumentException(string.Format(ModifyTableResources.SchemaDefinition_Load_Error_UnsupportedVersion_0 ?? "{0}", category));

        // The load statistic is recorded only after every check has passed, so failed loads are
        // not counted.
        SingletonHolder2255.RecordStart(string.Empty, StatisticsPropertyType.LoadSchema);

        return descriptor.Fields;
    }

    /// <summary>
    /// Only Add and Remove initialize, validate or clear fields; other actions such as Replace,
    /// Move or Reset skip that work but still raise the schema-changed notification.
    /// </summary>
    private void FieldsCollectionChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
    {
        ThrowIfDisposed();
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
                {
                    // Each new item is cast to FieldDescriptorViewModel, so an item of any other
                    // type throws here.
                    foreach (FieldDescriptorViewModel item in e.NewItems)
                    {
                        InitField(item);
                        ValidateField(item);
                    }
                }
                break;
            case NotifyCollectionChangedAction.Remove:
                {
                    foreach (FieldDescriptorViewModel item in e.OldItems)
                    {
                        ClearField(item);
                    }
                    // The selection is cleared only for removals not started by the internal
                    // delete path, which manages the selection itself.
                    if (!_internalDeletingInProgress)
                    {
                        SelectedField = null;
                    }
                }
                break;
        }
        RaiseSchemaChanged();
    }
    private void OnDelete()
    {
        Delete(SelectedField);
    }

    /// <summary>
    /// The changed property is validated first; a Name or Type change then refreshes the workspace
    /// name results. Errors are raised with an empty property name, which signals that errors of
    /// the whole object may have changed.
    /// </summary>
    private void HandleFieldChanged(object sender, FieldChangedEventArgs e)
    {
        ThrowIfDisposed();
        var field = e.Field;
        var prop = e.PropertyType;
        ValidateFieldProperty(field, prop);
        switch (prop)
        {
            case FieldPropertyType.Name:
                UpdateValidation();
                break;
            case FieldPropertyType.Type:
                UpdateValidation();
                if (field!.TypeProperty.Value == FieldType.Geometry) //Set the spatial reference on the ViewModel
                {//Assign to the viewmodel the new SpatialReference
                    UpdateSpatialReference(field);
                }
                break;
        }
        OnErrorsChanged("");
        RaiseSchemaChanged();
    }

    /// <summary>
    /// Errors-changed is raised once after the whole batch instead of once per field.
    /// </summary>
    private void ValidateFields(IEnumerable<FieldDescriptorViewModel> fields)
    {
        foreach (var f in fields)
        {
            ValidateField(f);
        }
        OnErrorsChanged("");
    }
    /// <summary>
    /// Only the properties listed in _props2validate are checked here.
    /// </summary>
    private void ValidateField(FieldDescriptorViewModel field)
    {
        for (int i = 0; i < _props2validate.Length; i++)
        {
            var prop = _props2validate[i];
            ValidateFieldProperty(field, prop);
        }
    }
    /// <summary>
    /// Properties other than the five listed are ignored.
    /// </summary>
    private void ValidateFieldProperty(FieldDescriptorViewModel field, FieldPropertyType propertyType)
    {
        switch (propertyType)
        {
            case FieldPropertyType.Name:
                ValidateFieldName(field);
                break;
            case FieldPropertyType.SourceField:
                ValidateFieldSourceField(field);
                break;
            case FieldPropertyType.Type:
                ValidateFieldType(field);
                // Whether a source field is compatible depends on the destination type, so a type
                // change must recheck it.
                ValidateFieldSourceField(field);    //Source field as well
                break;
            case FieldPropertyType.Precision:
                ValidateFieldPrecision(field);
                break;
            case FieldPropertyType.Length:
                ValidateFieldLength(field);
                break;
        }
    }
    private void UpdateValidation()
    {
        // The results are used by position, one per entry of _fields; with no WorkspaceHelper the
        // list becomes null and the workspace part of the name check is skipped.
        _validationResults = WorkspaceHelper?.ValidateFieldName(_fields.Select(x => x.Model).ToList()).ToList();
    }
    /// <summary>
    /// Validates all field's names.
    /// </summary>
    private void ValidateFieldNames()
    {
        // Fields with blank names are skipped, so this pass never sets the empty-name error.
        foreach (var f in _fields.Where(f => !string.IsNullOrWhiteSpace(f.NameProperty.Value)))
        {
            ValidateFieldName(f);
        }
    }
    /// <summary>
    /// Validates the name of the field.
    /// </summary>
    /// <param name="field">The field.</param>
    /// <remarks>
    /// 	REF: http://server.esri.com/help/9.3/arcgis_server/dev/arcobjects_net/com_ags_adf_interfaces/IField2_ValidateNamerzyqyau75ynabwbu3pfkrenwyxo.htm
    /// 	REF: http://resources.arcgis.com/en/help/main/10.2/index.html#/Eliminate_delimiters_and_other_invalid_characters/003t00000013000000/
    /// </remarks>
    private void ValidateFieldName(FieldDescriptorViewModel field)
    {
        // Checks run in order and the first error found wins: empty name, duplicate, reserved
        // shape names, then the workspace checks. The duplicate count includes the field itself,
        // so "Area" and "AREA" give a count of 2 and both fields get the duplicated error.
        var nameVM = field.NameProperty;
        nameVM.ClearMessages();

        var name = nameVM.Value;

        string error = null;
        if (string.IsNullOrEmpty(name))
        {
            error = ModifyTableResources.FieldDefinition_NameIsEmpty;
        }
        else if (_fields.Count(f => string.Equals(f.NameProperty.Value, name, StringComparison.InvariantCultureIgnoreCase)) > 1)
        {
            error = ModifyTableResources.FieldDefinition_NameIsDuplicated;
        }
        else if (string.Equals(name, "SHAPE", StringComparison.InvariantCultureIgnoreCase) && field.TypeProperty.Value != FieldType.Geometry)
            error = ModifyTableResources.FieldDefinition_NameIsReserved;
        else if (string.Equals(name, "SHAPE_LENGTH", StringComparison.InvariantCultureIgnoreCase) && field.TypeProperty.Value != FieldType.Geometry)
            error = ModifyTableResources.FieldDefinition_NameIsReserved;
        else if (string.Equals(name, "SHAPE_AREA", StringComparison.InvariantCultureIgnoreCase) && field.TypeProperty.Value != FieldType.GlobalID)
            error = ModifyTableResources.FieldDefinition_NameIsReserved;
        else
        {
            // Without a WorkspaceHelper, names are checked only for emptiness, duplicates and the
            // reserved shape names.
            if (WorkspaceHelper != null)
            {
                var maximumNameLength = WorkspaceHelper.MaxFieldNameLength;
                if (name.Length > maximumNameLength)
                {
                    error = ModifyTableResources.FieldDefinition_NameIsTooLong;
                }
                else
                {
                    var type = field.TypeProperty.Value;
                    // OID and Geometry fields may reuse a name that already exists in the
                    // workspace; any other type is reported as reserved.
                    if (type != FieldType.OID && type != FieldType.Geometry && WorkspaceHelper.HasFieldNamed(name))
                    {
                        error = ModifyTableResources.FieldDefinition_NameIsReserved;
                    }
                    else
                    {
                        // A field not found in _fields has index -1 and gets no workspace result.
                        var destinationIndex = _fields.IndexOf(field);
                        if (destinationIndex >= 0)
                        {
                            if (_validationResults != null)
                            {
                                var errorResult = _validationResults.ElementAtOrDefault(destinationIndex);
                                if (errorResult != null)
                                {
                                    switch (errorResult.Error)
                                    {
                                        case FieldValidationErrorType.SqlReservedWord:
                                            error = ModifyTableResources.FieldDefinition_NameIsSqlReserved;
                                            break;
                                        case FieldValidationErrorType.InvalidNameLength:
                                            error = ModifyTableResources.FieldDefinition_NameIsTooLong;
                                            break;
                                        case FieldValidationErrorType.DuplicatedName:
                                            // Matches the exemption above: duplicates reported by
                                            // the workspace are ignored for OID and Geometry
                                            // fields.
                                            if (type == FieldType.OID || type == FieldType.Geometry)
                                                break;
                                            error = ModifyTableResources.FieldDefinition_NameIsDuplicated;
                                            break;
                                        case FieldValidationErrorType.InvalidCharacter:
                                            error = ModifyTableResources.FieldDefinition_NameWithInvalidChars;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }

                // This last check runs only if no error was found; an editable field named SHAPE
                // is still rejected when the workspace already has a SHAPE field, whatever its
                // type.
                if (string.IsNullOrEmpty(error)
                 && WorkspaceHelper.HasFieldNamed("SHAPE")
                 && nameVM.IsEditable
                 && string.Equals(name, "SHAPE", StringComparison.InvariantCultureIgnoreCase))
                {
                    error = ModifyTableResources.FieldDefinition_NameIsReserved;
                }
            }
        }

        // Messages were cleared at the start, so a name that now passes is left with no errors.
        if (!string.IsNullOrEmpty(error))
        {
            nameVM.SetErrors(new[] { error });
        }
    }
    /// <summary>
    /// Validates the source field name
    /// </summary>
    private void ValidateFieldSourceField(FieldDescriptorViewModel field)
    {
        var sourceVM = field.SourceFieldProperty;
        var source = sourceVM.Value;
        sourceVM.ClearMessages();

        string errorMsg = null;
        // With no source field selected, there is nothing to check and the property stays without
        // errors.
        if (source == null)
            return;

        var srcType = source.TypeProperty.Value;
        var destType = field.TypeProperty.Value;

        // The source type must be convertible to the destination type, with one exception: an OID
        // source of length 4 may feed an Integer field. For example, Integer from an OID of length
        // 4 passes; from an OID of length 8 it fails unless OID is among the convertible types.
        if (!FieldTypeHelper.GetConvertibleTypes(destType).Contains(srcType) &&
            (destType != FieldType.Integer || srcType != FieldType.OID || source.LengthProperty.Value != 4))
        {
            errorMsg = ModifyTableResources.FieldDefinition_SourceFieldTypeIsIncompatible;
        }

        if (!string.IsNullOrEmpty(errorMsg))
        {
            sourceVM.SetErrors(new[] { errorMsg });
        }
    }
}
