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

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed partial class SchemaDefinitionViewModel : BaseValidationViewModel, IDisposable, IDropTarget, IFieldHelper
{
    internal FieldDescriptorEx[] LoadFromFile(string path)
    {
        var fullpath = IOUtils.ExpandUserDirectory(path);
        if (string.IsNullOrWhiteSpace(fullpath))
            throw new ArgumentException(Res.ErrInvalidFilePath);

        var descriptor = JsonHelper.FromJson<DatasetDescriptor>(fullpath, null);
        if (descriptor == null || string.IsNullOrEmpty(descriptor.Category) || descriptor.Fields == null)
            throw new ArgumentException(Res.ErrBadSchemaTemplate);

        var category = descriptor.Category;
        if (category != JSONUtils.CategoryOfSchemaTemplates)
            throw new ArgumentException(string.Format(Res.ErrUnsupportedSchemaCategory, category));

        RecordStart("Tool Started", StatisticsPropertyType.LoadSchema);

        return descriptor.Fields;
    }

    private void FieldsCollectionChangedHandler(object sender, NotifyCollectionChangedEventArgs e)
    {
        ThrowIfDisposed();
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Add:
                {
                    foreach (FieldDescriptorViewModel item in e.NewItems)
                    {
                        SubscribeToField(item);
                        ValidateField(item);
                    }
                }
                break;
            case NotifyCollectionChangedAction.Remove:
                {
                    foreach (FieldDescriptorViewModel item in e.OldItems)
                    {
                        UnsubscribeToField(item);
                    }
                    if (!_internalDeletingInProgress)
                    {
                        ResetFocusedField();
                    }
                }
                break;
        }
        NotifyPropertyChanged();
    }
    private void OnDelete()
    {
        DeleteFields(_fields.Where(f => f.IsSelected));
        NotifyCanDragChanged();
    }

    private void HandleFieldChanged(object sender, FieldChangedEventArgs e)
    {
        ThrowIfDisposed();
        var field = e.Field;
        var prop = e.FieldProperty;
        ValidateFieldProperty(field, prop);
        switch (prop)
        {
            case FieldPropertyType.Name:
                UpdateValidation();
                break;
            case FieldPropertyType.Type:
                UpdateValidation();
                if (field!.Type.Value == FieldType.Geometry) //Set the spatial reference on the ViewModel
                {//Assign to the viewmodel the new SpatialReference
                    field.SpatialReference.SetValue(_newCoordinateSystem);
                }
                break;
        }
        RaiseErrorsChanged("");
        NotifyPropertyChanged();
    }

    private void ValidateFields(IEnumerable<FieldDescriptorViewModel> fields)
    {
        foreach (var f in fields)
        {
            ValidateField(f);
        }
        RaiseErrorsChanged("");
    }
    private void ValidateField(FieldDescriptorViewModel field)
    {
        for (int i = 0; i < _props2validate.Length; i++)
        {
            var prop = _props2validate[i];
            ValidateFieldProperty(field, prop);
        }
    }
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
                ValidateFieldSourceField(field);    //Source field as well
                break;
            case FieldPropertyType.Precision:
                ValidateFieldPrecision(field);
                break;
            case FieldPropertyType.Length:
                ValidateFieldNumeric(field);
                break;
        }
    }
    private void UpdateValidation()
    {
        _validationResults = SchemaSourceValidation?.ValidateFields(_fields.Select(x => x.Model).ToList()).ToList();
    }
    /// <summary>
    /// Validates all field's names.
    /// </summary>
    private void ValidateFieldNames()
    {
        foreach (var f in _fields.Where(f => StringUtils.IsNotNullOrWhiteSpace(f.FieldNameViewModel().Value)))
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
        var nameVM = field.FieldNameViewModel();
        nameVM.DisableErrorNotification();

        var name = nameVM.Value;

        string error = null;
        if (string.IsNullOrEmpty(name))
        {
            error = Resources.ErrNameIsEmptyOrWhitespace;
        }
        else if (_fields.Count(f => string.Equals(f.DestinationName, name, StringComparison.InvariantCultureIgnoreCase)) > 1)
        {
            error = Resources.ErrNameIdDuplicated;
        }
        else if (string.Equals(name, "SHAPE", StringComparison.InvariantCultureIgnoreCase) && field.Type.Value != FieldType.OID)
            error = Resources.ErrFieldIsReservedWord;
        else if (string.Equals(name, "SHAPE_LENGTH", StringComparison.InvariantCultureIgnoreCase) && field.Type.Value != FieldType.Geometry)
            error = Resources.ErrFieldIsReservedWord;
        else if (string.Equals(name, "SHAPE_AREA", StringComparison.InvariantCultureIgnoreCase) && field.Type.Value != FieldType.GlobalID)
            error = Resources.ErrFieldIsReservedWord;
        else
        {
            if (SchemaSourceValidation != null)
            {
                var maximumNameLength = SchemaSourceValidation.MaxFieldNameLength;
                if (name.Length > maximumNameLength)
                {
                    error = Resources.ErrInvalidNameLength;
                }
                else
                {
                    var type = field.Type.Value;
                    if (type != FieldType.OID && type != FieldType.Geometry && SchemaSourceValidation.IsReservedWord(name))
                    {
                        error = Resources.ErrFieldIsReservedWord;
                    }
                    else
                    {
                        var destinationIndex = SoldeVik.TelroDor.Tools.Fields.FieldsHelper.IndexOf(_fields, field);
                        if (destinationIndex >= 0)
                        {
                            if (_validationResults != null)
                            {
                                var errorResult = _validationResults.GetErrorResultOfItem(destinationIndex);
                                if (errorResult != null)
                                {
                                    switch (errorResult.ErrorType)
                                    {
                                        case FieldValidationErrorType.SqlReservedWord:
                                            error = Resources.ErrSqlReservedWord;
                                            break;
                                        case FieldValidationErrorType.InvalidNameLength:
                                            error = Resources.ErrInvalidNameLength;
                                            break;
                                        case FieldValidationErrorType.DuplicatedName:
                                            if (type == FieldType.OID || type == FieldType.Geometry)
                                                break;
                                            error = Resources.ErrNameIdDuplicated;
                                            break;
                                        case FieldValidationErrorType.InvalidCharacter:
                                            error = Resources.ErrInvalidCharacter;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }

                if (StringUtils.IsNullOrEmpty(error)
                 && SchemaSourceValidation.IsShapeNameReserved
                 && CanEdit()
                 && string.Equals(name, "SHAPE", StringComparison.InvariantCultureIgnoreCase))
                {
                    error = Resources.ErrFieldIsReservedWord;
                }
            }
        }

        if (!StringUtils.IsNullOrEmpty(error))
        {
            nameVM.SetErrors(new[] { error });
        }
    }
    /// <summary>
    /// Validates the source field name
    /// </summary>
    private void ValidateFieldSourceField(FieldDescriptorViewModel field)
    {
        var sourceVM = field.FieldSourceViewModel();
        var source = sourceVM.Value;
        sourceVM.DisableErrorNotification();

        string errorMsg = null;
        if (source == null)
            return;

        var srcType = source.Type.Value;
        var destType = field.Type.Value;

        if (!srcType.IsCompatibleWith(destType) &&
            (destType != FieldType.Integer || srcType != FieldType.OID || source.Length.Value != 4))
        {
            errorMsg = Resources.ErrIncompatibleField;
        }

        if (!StringUtils.IsNullOrEmpty(errorMsg))
        {
            sourceVM.SetErrors(new[] { errorMsg });
        }
    }
}
