/*
 * Wraps one field of an identified record for editing: the constructor fills lists of coded values
 * and subtypes from the field and preselects the entry that matches the current value. Picking an
 * entry or setting Value writes through to the field, reruns validation and tells the parent when
 * a non-nullable value is empty. Validation clears the errors on Value and ValueAsText, checks the
 * coded-value domain, then runs each registered validator. Discard and Reload restore or rebuild
 * the lists and reselect entries, while Refresh raises change notifications and updates the
 * display text in the background.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.UI.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;
public class AttributeViewModel : BaseValidationViewModel<IFieldInfo> {
    private AttributesViewModel _parent;

    private ObservableCollection<KeyValueViewModel> _codedValues;
    private ObservableCollection<KeyValueViewModel> _subtypes;
    private KeyValueViewModel? _selectedCodedValue;
    private KeyValueViewModel? _selectedSubtype;
    private string _valueAsText;
    private ICommand _discardCommand;

    /// <summary>
    /// Extra checks added by derived classes through AddValidator; Validate runs them in order
    /// after the domain check.
    /// </summary>
    private readonly IList<Action> _validators = new List<Action>();

    public AttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) {
        Model = attribute;

        _parent = parent;

        _codedValues = new ObservableCollection<KeyValueViewModel>();
        // Synchronizing with a new lock object lets WPF bindings observe the collection when it is
        // changed from a thread other than the UI thread.
        BindingOperations.EnableCollectionSynchronization(_codedValues, new object());
        CodedValues = CollectionViewSource.GetDefaultView(_codedValues);

        _subtypes = new ObservableCollection<KeyValueViewModel>();
        BindingOperations.EnableCollectionSynchronization(_subtypes, new object());
        Subtypes = CollectionViewSource.GetDefaultView(_subtypes);

        var value = Model.Value;

        // Lists are filled only for a coded-value domain or a subtype field; otherwise they stay
        // empty, so later reselection in Discard and the domain check are skipped.
        if (Model.Domain is CodedValueDomain3 codedValueDomain) {
            LoadCodedValues(codedValueDomain);
            SelectCodedValue(value);
        }

        if (Model.IsSubtype) {
            LoadSubtypes(Model.Subtypes);
            SelectSubtype(value);
        }
    }

    public bool IsVisible => Model.IsVisible;
    public bool IsEditable => Model.IsEditable;

    [LocalizedDisplayName(typeof(Properties.Resources), nameof(Properties.Resources.XtField_Type))]
    public FieldType Type => Model.Type;
    public virtual string TypeName => (string)new EnumDescriptionConverter(typeof(FieldType)).ConvertTo(null, null, Model.Type, typeof(string));
    public string DisplayName => Model.Alias;
    [LocalizedDisplayName(typeof(Properties.Resources), nameof(Properties.Resources.XtField_Name))]
    public string Name => Model.Name;

    public bool HasDomain => Model.HasDomain;
    public ICollectionView CodedValues { get; }
    public KeyValueViewModel? SelectedCodedValue {
        get => _selectedCodedValue;
        set {
            // Value is assigned only for a non-null selection, so clearing the selection leaves
            // the field value unchanged.
            if (ReferenceEquals(_selectedCodedValue, value)) return;
            _selectedCodedValue = value;
            if (_selectedCodedValue is not null)
                Value = _selectedCodedValue!.Key;
        }
    }

    private void SelectCodedValue(object value) {
        // Empty values are matched to an entry with an empty key, such as the null entry added for
        // nullable fields, because Equals would never pair a value of " " with a null key.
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

        // Non-empty values go through NoSubtypeConverter before they are compared with the subtype
        // codes.
        value = NoSubtypeConverter.Convert(value);

        _selectedSubtype = _subtypes.FirstOrDefault(x => Equals(value, x.Key));
    }

    public bool IsSubtype => Model.IsSubtype;

    public virtual object Value {
        get => Model.Value;
        set {
            // Returns early when the old and new values are both empty (null and "" count as the
            // same) or are equal, so an unchanged value triggers no validation and no parent
            // notice.
            if (IsEmptyValue(Model.Value) && IsEmptyValue(value) || Equals(Model.Value, value)) return;

            this.IsRequired();

            Model.Value = value;
            Validate();

            // The parent is told only when the field is non-nullable and the new value is empty.
            if (this.IsRequired())
                _parent.RequiredError(this);
        }
    }

    public bool IsDirty => Model.IsDirty;

    public string ValueAsText {
        get => _valueAsText;
        private set => SetProperty(ref _valueAsText, value);
    }

    public ICommand DiscardCommand => _discardCommand ??= new RelayCommand2(_ => {
        Discard();
    }, null);

    internal void Discard() {
        try {
            // Counts the discard in statistics; the finally block commits them even if the reset
            // throws.
            StatisticsManager.IncreaseValue(ComponentNames.IdentifyPro, StatisticsPropertyType.DiscardEdit);

            Model.ResetValue();
            Validate();

            if (this.IsRequired())
                _parent.RequiredError(this);

            // The value is read after ResetValue so the selections follow the restored value.
            var value = Model.Value;

            if (_codedValues.Count > 0)
                SelectCodedValue(value);

            if (_subtypes.Count > 0)
                SelectSubtype(value);
        } catch {
        } finally {
            StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
        }
    }
    internal virtual void Refresh() {
        OnPropertyChanged(nameof(Value), nameof(ValueAsText), nameof(IsDirty));
        // The display text loads without being awaited; ValueAsText raises its own change notice
        // when the text arrives.
        _ = UpdateValueAsTextAsync();
        _parent.Refresh();
    }

    internal void Reload() {
        CodedValueDomain3? codedValueDomain = default;
        var value = Model.Value;

        // Coded values are rebuilt from the current domain, while subtypes are only reselected; if
        // the domain is not coded the list stays empty and the coded selection becomes null.
        _codedValues.Clear();

        if ((codedValueDomain = Model.Domain as CodedValueDomain3) is not null)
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

        // Each validator runs even if an earlier one throws, and the exception is logged instead
        // of stopping validation.
        foreach (var validator in _validators)
            try { validator(); } catch (Exception ex) { Log.Error(ex, "Error in validator."); }
    }

    private void ValidateCodedValueDomain() {
        if (_codedValues.Count == 0) return;

        var value = Model.Value;
        // An empty value passes only for nullable fields; a non-nullable empty value, or any value
        // not among the coded keys, gets the out-of-domain error naming the domain.
        if (IsEmptyValue(value))
            if (Model.IsNullable)
                return;
            else
                SetValueErrors(string.Format(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfDomain, Model.Domain.Name));
        else
        if (!_codedValues.Any(x => Equals(x.Key, value)))
            SetValueErrors(string.Format(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfDomain, Model.Domain.Name));
    }

    private void ClearValueErrors() {
        Messages.ClearErrors(nameof(Value));
        Messages.ClearErrors(nameof(ValueAsText));
    }

    /// <summary>
    /// The same error goes on Value and ValueAsText so that controls bound to either one show it.
    /// </summary>
    protected internal void SetValueErrors(string error) {
        Messages.SetErrors(nameof(Value), error);
        Messages.SetErrors(nameof(ValueAsText), error);
    }

    public override string ToString()
        => $"{Name}, Value: {ValueAsText}";

    private async Task UpdateValueAsTextAsync() {
        ValueAsText = await Model.GetDisplayTextAsync();
    }

    private void LoadCodedValues(CodedValueDomain3 codedValueDomain) {
        // The null entry comes first and is added only when the field is nullable and the domain
        // has codes, so an empty domain gives an empty list.
        if (Model.IsNullable && codedValueDomain.CodedValues.Count > 0)
            _codedValues.Add(new(null, null));

        foreach (var cv in codedValueDomain.CodedValues.Select(cv => new KeyValueViewModel(cv.Key, cv.Value)))
            _codedValues.Add(cv);
    }

    private void LoadSubtypes(IReadOnlyList<FieldSubtype> subtypes) {
        // Subtypes use the code as key and the name as display text, with the same leading null
        // entry rule as coded values.
        if (Model.IsNullable && subtypes.Count > 0)
            _subtypes.Add(new(null, null));

        foreach (var cv in subtypes.Select(cv => new KeyValueViewModel(cv.Code, cv.Name)))
            _subtypes.Add(cv);
    }

    // A value that the field can't leave empty is missing
    private bool IsRequired() => !Model.IsNullable && IsEmptyValue(Model.Value);

    /// <summary>
    /// Null and strings that are empty or whitespace count as empty; values of other types, such as
    /// 0, never do.
    /// </summary>
    private static bool IsEmptyValue(object? value)
        => value is null || value is string s && string.IsNullOrWhiteSpace(s);
}
