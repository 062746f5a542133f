using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Properties;
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;
public class AttributeViewModel : BaseValidationViewModel<IFieldInfo> {
    private AttributesViewModel _parent;

    private ObservableCollection<KeyValueViewModel> _codedValues;
    private ObservableCollection<KeyValueViewModel> _subtypes;
    private KeyValueViewModel? _selectedCodedValue;
    private KeyValueViewModel? _selectedSubtype;
    private string _valueAsText;
    private ICommand _discardCommand;

    private readonly IList<Action> _validators = new List<Action>();

    public AttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute) {
        Messenger.Register(this);

        _parent = parent;

        _codedValues = new ObservableCollection<KeyValueViewModel>();
        BindingOperations.EnableCollectionSynchronization(_codedValues, new object());
        CodedValues = CollectionViewSource.GetDefaultView(_codedValues);

        _subtypes = new ObservableCollection<KeyValueViewModel>();
        BindingOperations.EnableCollectionSynchronization(_subtypes, new object());
        Subtypes = CollectionViewSource.GetDefaultView(_subtypes);

        var value = Model.GetValue();

        if (Model.GetCodedValueDomain() is CodedValueDomain3 codedValueDomain) {
            LoadCodedValues(codedValueDomain);
            SelectCodedValue(value);
        }

        if (Model.IsSubtype()) {
            LoadSubtypes(Model.GetAllSubtypes());
            SelectSubtype(value);
        }
    }

    public bool IsVisible => Model.IsVisible;
    public bool IsEditable => Model.IsEditable;

    [LocalizedDisplayName(typeof(Properties.Resources), nameof(Properties.Resources.XtField_Type))]
    public FieldType Type => Model.GetFieldType();
    public virtual string TypeName => EnumDescriptionConverter.ToDescription(typeof(FieldType), Model.GetFieldType());
    public string DisplayName => Model.GetDisplayName();
    [LocalizedDisplayName(typeof(Properties.Resources), nameof(Properties.Resources.XtField_Name))]
    public string Name => Model.GetName();

    public bool HasDomain => Model.HasDomain();
    public ICollectionView CodedValues { get; }
    public KeyValueViewModel? SelectedCodedValue {
        get => _selectedCodedValue;
        set {
            if (ReferenceEquals(_selectedCodedValue, value)) return;
            _selectedCodedValue = value;
            if (_selectedCodedValue is not null)
                Value = _selectedCodedValue!.Key;
        }
    }

    private void SelectCodedValue(object value) {
        _selectedCodedValue = _codedValues.FirstOrDefault(x => IsEmptyValue(value) ? IsEmptyValue(x.Key) : Equals(value, x.Key));
    }

    public ICollectionView Subtypes { get; }

    public KeyValueViewModel? SelectedSubtype {
        get => _selectedSubtype;
        set {
            if (ReferenceEquals(_selectedSubtype, value)) return;
            _selectedSubtype = value;
            if (_selectedSubtype is not null)
                Value = _selectedSubtype!.Key;
        }
    }

    private void SelectSubtype(object value) {
        if (IsEmptyValue(value)) {
            _selectedSubtype = _subtypes.FirstOrDefault(x => IsEmptyValue(x.Key));
            return;
        }

        value = NoSubtypeConverter.Convert(value);

        _selectedSubtype = _subtypes.FirstOrDefault(x => Equals(value, x.Key));
    }

    public bool IsSubtype => Model.IsSubtype();

    public virtual object Value {
        get => Model.GetValue();
        set {
            if (IsEmptyValue(Model.GetValue()) && IsEmptyValue(value) || Equals(Model.GetValue(), value)) return;

            this.IsRequired();

            Model.SetValue(value);
            Validate();

            if (this.IsRequired())
                _parent.RequiredError(this);
        }
    }

    public bool IsDirty => Model.IsDirty();

    public string ValueAsText {
        get => _valueAsText;
        private set => SetProperty(ref _valueAsText, value);
    }

    public ICommand DiscardCommand => _discardCommand ??= new RelayCommand(() => {
        Discard();
    }, null);

    internal void Discard() {
        try {
            Statistics.RecordStart(Resources.StatUndoValue, StatisticsPropertyType.DiscardEdit);

            Model.Discard();
            Validate();

            if (this.IsRequired())
                _parent.RequiredError(this);

            var value = Model.GetValue();

            if (_codedValues.Count > 0)
                SelectCodedValue(value);

            if (_subtypes.Count > 0)
                SelectSubtype(value);
        } catch {
        } finally {
            Statistics.RecordEnd(Resources.StatUndoValue, false);
        }
    }
    internal virtual void Refresh() {
        Messenger.Register(this);
        OnPropertiesChanged(nameof(Value), nameof(ValueAsText), nameof(IsDirty));
        _ = UpdateValueAsTextAsync();
        _parent.Refresh();
    }

    internal void Reload() {
        CodedValueDomain3? codedValueDomain = default;
        var value = Model.GetValue();

        _codedValues.Clear();

        if ((codedValueDomain = Model.GetCodedValueDomain() as CodedValueDomain3) is not null)
            LoadCodedValues(codedValueDomain);

        SelectCodedValue(value);

        if (_subtypes.Count > 0)
            SelectSubtype(value);

        Validate();
    }

    protected void AddValidator(Action action)
        => _validators.Add(action);

    internal void Validate() {
        ClearValueErrors();
        ValidateCodedValueDomain();

        foreach (var validator in _validators)
            try { validator(); } catch (Exception ex) { Assertion.Fail(ex, "Error in validator."); }
    }

    private void ValidateCodedValueDomain() {
        if (_codedValues.Count == 0) return;

        var value = Model.GetValue();
        if (IsEmptyValue(value))
            if (Model.IsNullable())
                return;
            else
                SetValueErrors(string.Format(Resources.ErrDomainFieldOnlyAcceptsValues, Model.GetCodedValueDomain().Name));
        else
        if (!_codedValues.Any(x => Equals(x.Key, value)))
            SetValueErrors(string.Format(Resources.ErrDomainFieldOnlyAcceptsValues, Model.GetCodedValueDomain().Name));
    }

    private void ClearValueErrors() {
        ValueErrors.Remove(nameof(Value));
        ValueErrors.Remove(nameof(ValueAsText));
    }

    protected internal void SetValueErrors(string error) {
        ValueErrors.Add(nameof(Value), new[] { error });
        ValueErrors.Add(nameof(ValueAsText), new[] { error });
    }

    public override string ToString()
        => $"{Name}, Value: {ValueAsText}";

    private async Task UpdateValueAsTextAsync() {
        ValueAsText = await Model.GetValueAsTextAsync();
    }

    private void LoadCodedValues(CodedValueDomain3 codedValueDomain) {
        if (Model.IsNullable() && codedValueDomain.GetCodedValues().Count > 0)
            _codedValues.Add(new(null, Resources.LblNoValue));

        foreach (var cv in codedValueDomain.GetCodedValues().Select(cv => new KeyValueViewModel(cv.Key, cv.Value)))
            _codedValues.Add(cv);
    }

    private void LoadSubtypes(IReadOnlyList<FieldSubtype> subtypes) {
        if (Model.IsNullable() && subtypes.Count > 0)
            _subtypes.Add(new(null, Resources.LblNoSubtype));

        foreach (var cv in subtypes.Select(cv => new KeyValueViewModel(cv.GetCode(), cv.GetName())))
            _subtypes.Add(cv);
    }

    private static bool IsEmptyValue(object? value)
        => value is null || value is string s && string.IsNullOrWhiteSpace(s);
}
