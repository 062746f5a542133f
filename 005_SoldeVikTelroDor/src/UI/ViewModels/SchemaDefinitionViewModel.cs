using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using GongSolutions.Wpf.DragDrop;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.ViewModels.ModifyTable;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed partial class SchemaDefinitionViewModel : BaseValidationViewModel, IDisposable, IDropTarget, IFieldHelper
    {
        public event EventHandler<ViewStyle> ViewStyleChanged;

        private EventHandler<SchemaChangedEventArgs> schemaChangedHandler;
        public event EventHandler<SchemaChangedEventArgs> SchemaChanged
        {
            add => schemaChangedHandler += value;
            remove => schemaChangedHandler -= value;
        }

        internal IMapHolder MapSource { get; }

        public string OwnerTitle 
        { 
            get => _ownerTitle;
            set => SetProperty(ref _ownerTitle, value);
        }

        internal bool CanUseGeometryField { get; set; }

        public ViewStyle ViewStyle
        {
            get => _viewStyle;
            set
            {
                if (!SetProperty(ref _viewStyle, value)) return;
                Fields.Refresh();
                ViewStyleChanged?.Invoke(this, _viewStyle);
            }
        }

        public ObservableCollection<FieldDescriptorViewModel> FieldsCollection => _fields;
        public ICollectionView Fields { get; }

        internal TableSchema WorkspaceHelper
        {
            get => _workspaceHelper;
            set
            {
                if (_workspaceHelper == value) return;
                _workspaceHelper = value;
                DeleteRequested();
                RefreshAvailableFieldTypes();
                SortRequested(_fields);
            }
        }

        private string _textFilter;
        public string TextFilter
        {
            get => _textFilter;
            set
            {
                if (value != null) value = value.Trim();
                if (string.Equals(_textFilter, value, StringComparison.OrdinalIgnoreCase)) return;
                NotifyPropertyChanging();
                _textFilter = value;
                NotifyPropertyChanged();
                Fields.Refresh();
            }
        }

        private FieldFilterType _filterType;
        public bool ShowNumericFields
        {
            get => _filterType.HasFlag(FieldFilterType.Numeric);
            set
            {
                if (ShowNumericFields == value) return;
                ApplyFilter(FieldFilterType.Numeric, value, nameof(ShowNumericFields));
            }
        }
        public bool ShowDateFields
        {
            get => _filterType.HasFlag(FieldFilterType.Date);
            set
            {
                if (ShowDateFields == value) return;
                ApplyFilter(FieldFilterType.Date, value, nameof(ShowDateFields));
            }
        }
        public bool ShowTextFields
        {
            get => _filterType.HasFlag(FieldFilterType.Text);
            set
            {
                if (ShowTextFields == value) return;
                ApplyFilter(FieldFilterType.Text, value, nameof(ShowTextFields));
            }
        }
        public bool ShowOtherFields
        {
            get => _filterType.HasFlag(FieldFilterType.Other);
            set
            {
                if(ShowOtherFields == value) return;
                ApplyFilter(FieldFilterType.Other, value, nameof(ShowOtherFields));
            }
        }

        private void ApplyFilter(FieldFilterType filter, bool addToFilter, string propertyName)
        {
            NotifyPropertyChanging(propertyName);
            if (addToFilter)
                _filterType |= filter;
            else
                _filterType &= ~filter;
            NotifyPropertyChanged(propertyName);
            Fields.Refresh();
        }

        private bool FilterField(object item)
        {

            if (_filterType == FieldFilterType.None) return false;

            if (!(item is FieldDescriptorViewModel field)) return false;

            var fieldType = field.Model.FieldType;
            FieldFilterType filterTypeToCheck;
            switch (fieldType)
            {
                case FieldType.SmallInteger:
                case FieldType.Integer:
                case FieldType.Single:
                case FieldType.Double:
                case FieldType.BigInteger:
                    filterTypeToCheck = FieldFilterType.Numeric;
                    break;
                case FieldType.String:
                    filterTypeToCheck = FieldFilterType.Text;
                    break;
                case FieldType.Date:
                case FieldType.DateOnly:
                case FieldType.TimeOnly:
                case FieldType.TimestampOffset:
                    filterTypeToCheck = FieldFilterType.Date;
                    break;
                default:
                    filterTypeToCheck = FieldFilterType.Other;
                    break;
            }
            if (!_filterType.HasFlag(filterTypeToCheck)) return false;

            if (string.IsNullOrEmpty(TextFilter)) return true;

            return field.Model.Name.Contains(TextFilter, StringComparison.OrdinalIgnoreCase)
                   || field.Model.AliasName.Contains(TextFilter, StringComparison.OrdinalIgnoreCase);
        }

        public void Initialize(IReadOnlyList<FieldDescriptorEx> fields, IEnumerable<FieldDescriptorEx> sourceFields)
        {
            ClearFields();
            SetSourceFields(sourceFields);
            if (fields != null)
                for (var i = 0; i < fields.Count; i++)
                {
                    var field = fields[i];
                    var index = IndexOf(field);
                    AddFieldInternal(index, field, allowRename: true, reindex: false);
                }

            Fields.Refresh();
            UpdateState();
            SortRequested(_fields);
        }
        
        private readonly ObservableCollection<FieldDescriptorViewModel> _fields;
        private readonly List<FieldDescriptorViewModel> _sourceFields;
        private TableSchema _workspaceHelper;
        private string _ownerTitle;
        private ISpatialReference _newCoordinateSystem;
        private ViewStyle _viewStyle;
        private ICommand _moveUpCmd, _moveDownCmd;

        private readonly string DefaultFieldName;
        private readonly FieldType DefaultFieldType;
        private readonly string ClipboardFieldsFormatName;
        private bool _internalDeletingInProgress;

        private readonly FieldPropertyType[] _props2validate;
        private IList<FieldValidation> _validationResults;

    }
}
