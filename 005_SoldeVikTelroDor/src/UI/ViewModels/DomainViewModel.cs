/*
 * Lets a WPF editor change one domain definition, either a coded value domain or a range domain,
 * and pushes each accepted edit into the wrapped Model. Property setters skip the edit when
 * IsReadonly is set, raise change notifications, and bump a usage counter for the tool. Changing
 * Type or FieldType replaces Model with a fresh instance and copies the shared settings across.
 * Range bounds are held as typed text and reach the model only once they pass validation. The
 * nested collection mirrors every insert, move, remove and replace of coded value rows into the
 * current coded value model and keeps each row's Index and Owner in step with its position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using DomainRes = SoldeVik.TelroDor.Properties.Resources;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common;
using SoldeVik.TelroDor.Utilities;

namespace SoldeVik.TelroDor.UI.ViewModels;

/// <summary>
/// View model that supports editing of a <see cref="DomainDefinition"/>.
/// </summary>
public class DomainViewModel : BaseValidationViewModel<DomainDefinition>
{
    /// <summary>
    /// Groups of field types whose values carry over. When FieldType changes inside one group, for
    /// example SmallInteger to Integer, a range domain keeps the bounds already entered. Any other
    /// change, for example Integer to Double, resets the bounds to the new model's defaults.
    /// </summary>
    private static readonly Enums.DomainFieldType[][] FieldTypesGroups = new Enums.DomainFieldType[][] {
        new Enums.DomainFieldType[] { Enums.DomainFieldType.SmallInteger, Enums.DomainFieldType.Integer },
        new Enums.DomainFieldType[] { Enums.DomainFieldType.Single, Enums.DomainFieldType.Double },
    };
    /// <summary>
    /// Holds whatever the user last entered for the lower bound, even when it is invalid, so the
    /// view keeps showing it. The model receives the value only after ValidateMinValue accepts it.
    /// </summary>
    private object _minValue;
    /// <summary>
    /// Upper-bound counterpart of _minValue, with the same rule that only a validated value is
    /// written to the model.
    /// </summary>
    private object _maxValue;
    /// <summary>
    /// Filter text for the coded value grid. It is null or trimmed, and it is compared without
    /// regard to case.
    /// </summary>
    private string _codedValuesFilter;
    /// <summary>
    /// Created once in the constructor and never replaced. It reads the owner's current Model on
    /// each operation, so a model swap is picked up without building a new collection.
    /// </summary>
    private readonly CodedValueEntryViewModelObservableCollection _codedValueEntries;
    /// <summary>
    /// Domains marked deleted are left out of the duplicate-name checks in ValidateName.
    /// </summary>
    private bool _isDeleted;
    /// <summary>
    /// The command fields below are created lazily on the first get and then reused.
    /// </summary>
    private ICommand _sortByCode;
    private ICommand _sortByDescription;
    private ICommand _moveUp;
    private ICommand _moveDown;
    private ICommand _addCodedValue;
    /// <summary>
    /// Step added to Date and TimeOnly codes when searching for an unused code.
    /// </summary>
    private readonly TimeSpan _secondTimeSpan = TimeSpan.FromSeconds(1);
    /// <summary>
    /// Prefix of generated String codes. Codes are the prefix followed by an integer, so "Code_1",
    /// "Code_2" and so on.
    /// </summary>
    private readonly string _codeFormat = "Code_";

    /// <summary>
    /// Initializes a new instance of the <see cref="DomainViewModel"/> class.
    /// </summary>
    /// <param name="domain">The domain.</param>
    /// <exception cref="ArgumentNullException"><paramref name="domain"/> is <c>null</c></exception>
    public DomainViewModel(DomainDefinition domain)
    {
        // The model is required because every property reads through it.
        if (domain == null)
            throw new ArgumentNullException("domain");

        // Model must be set before the bounds are loaded and before the collection is built,
        // because both read from it.
        Model = domain;
        // For a range domain this runs the MinValue and MaxValue setters, so the stored bounds are
        // converted and validated. IsReadonly is still false at this point, so those setters do
        // not skip.
        SetMinMaxToModel();

        // The collection reads the model's coded values immediately, which gives one row per
        // stored code.
        _codedValueEntries = new CodedValueEntryViewModelObservableCollection(this);
        // CodedValueEntryCountText casts this default view to ListCollectionView.
        EntryCollectionView = CollectionViewSource.GetDefaultView(_codedValueEntries);
        // Items that are not entries, such as a grid's new-row placeholder, arrive here as null.
        // They are shown only while the filter is empty.
        EntryCollectionView.Filter = item => FilterCodedValues(item as CodedValueEntryViewModel);

        // The same handler serves the source collection and its view. Only view events can replace
        // the codes of newly added rows; events from either source refresh the summary properties.
        _codedValueEntries.CollectionChanged += HandleCodedValuesCollectionChanged;
        EntryCollectionView.CollectionChanged += HandleCodedValuesCollectionChanged;

        // Edits to the rows read from the model reach this view model as a Model property change.
        _codedValueEntries.CodedValueChanged += OnCodedValueChanged;
    }

    /// <summary>
    /// Key under which usage counters are recorded.
    /// </summary>
    private static string ToolName => XtSingleton<DomainManagerTool>.Instance.Name;

    /// <summary>
    /// Each DomainFieldType value is wrapped once, in declaration order, for binding to a selector.
    /// </summary>
    public static IEnumerable<EnumUIItem<Enums.DomainFieldType>> DefaultSupportedFieldTypes { get; } =
        Enum.GetValues<Enums.DomainFieldType>().Select(x => new EnumUIItem<Enums.DomainFieldType>(x)).ToList();

    /// <summary>
    /// Setters that change the model raise a change of this property so a save indicator can
    /// update.
    /// </summary>
    public bool NeedsSave => Model.IsModified();

    public string Description
    {
        get { return Model.Description; }
        set
        {
            // An edit is ignored when the view model is read-only or the text is unchanged under a
            // culture-sensitive exact comparison, so no counter is bumped in those cases.
            if (IsReadonly || string.Equals(Model.Description, value, StringComparison.CurrentCulture))
                return;

            OnPropertyChanging(nameof(Description));
            Model.Description = value;
            OnPropertyChanged(nameof(Description));
            OnPropertyChanged(nameof(NeedsSave));
            StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.DomainDescriptionChanged);
        }
    }

    public string Name
    {
        get { return Model.Name; }
        set
        {
            if (IsReadonly)
                return;

            // Null becomes empty and other names are trimmed, so typing " Roads " after "Roads"
            // counts as no change.
            string tmp = string.IsNullOrEmpty(value) ? string.Empty : value.Trim();
            if (string.Equals(Model.Name, tmp, StringComparison.CurrentCulture))
                return;

            OnPropertyChanging(nameof(Name));
            Model.Name = tmp;
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(NeedsSave));
            StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.DomainNameChanged);
        }
    }

    public Enums.DomainType Type
    {
        get { return Model.Type; }
        set
        {
            // An undefined enum value throws even when the view model is read-only, because this
            // check comes before the read-only test.
            if (!Enum.IsDefined(typeof(Enums.DomainType), value))
                throw new InvalidEnumArgumentException(nameof(value), (int)value, typeof(Enums.DomainType));
            if (IsReadonly || Model.Type == value)
                return;
            OnPropertyChanging(nameof(Type));

            // A domain kind cannot be changed in place, so a new, empty model of the requested
            // kind is built and the shared settings are copied onto it.
            DomainDefinition newModel;
            switch (value)
            {
                case Enums.DomainType.CodedValue:
                    newModel = new CodedValueDomain2();
                    break;
                case Enums.DomainType.Range:
                    newModel = new RangeDomainImpl();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }

            // Transfer all supported properties
            newModel.Description = Description;
            newModel.Owner = Model.Owner;
            newModel.Name = Name;
            newModel.OriginalName = Model.OriginalName;
            // Policies and field type are assigned only when they differ from the new model's
            // defaults.
            if (newModel.MergePolicy != MergePolicy)
                newModel.MergePolicy = MergePolicy;
            if (newModel.SplitPolicy != SplitPolicy)
                newModel.SplitPolicy = SplitPolicy;
            if (newModel.FieldType != FieldType)
                newModel.FieldType = FieldType;
            // Entries.Clear runs while Model is still the old instance, so ClearItems also empties
            // the old coded value model. Switching to a range domain therefore drops all rows.
            if (newModel.Type != Enums.DomainType.CodedValue)
                Entries.Clear();

            // After the swap, range bounds come from the new model's defaults, while a coded value
            // model leaves the bounds null with their errors cleared.
            Model = newModel;
            SetMinMaxToModel();

            // An empty property name tells bindings that every property may have changed.
            OnPropertyChanged(string.Empty);
        }
    }

    public Enums.DomainFieldType FieldType
    {
        get { return Model.FieldType; }
        set
        {
            if (!Enum.IsDefined(typeof(Enums.DomainFieldType), value))
                throw new InvalidEnumArgumentException(nameof(value), (int)value, typeof(Enums.DomainFieldType));
            if (IsReadonly || Model.FieldType == value)
                return;

            OnPropertyChanging(nameof(FieldType));

            // Codes must match the field type, so the model is rebuilt for the new type rather
            // than edited.
            DomainDefinition newModel;
            Enums.DomainType currentModelType = Type;
            switch (currentModelType)
            {
                case Enums.DomainType.CodedValue:
                    CodedValueDomain2 newCodedValueDomain = new CodedValueDomain2();
                    newCodedValueDomain.FieldType = value;
                    // Each existing code is converted to the new field type. Rows whose code the
                    // new domain cannot convert are left out, together with their descriptions.
                    foreach (CodedValueEntryViewModel entry in Entries)
                    {
                        if (newCodedValueDomain.TryConvertValue(entry.Code, out var convertedCode))
                            newCodedValueDomain.AddEntry(convertedCode, entry.Description);
                    }
                    // This clears the rows and, through ClearItems, the old model. The converted
                    // copies already live in newCodedValueDomain.
                    Entries.Clear();
                    newModel = newCodedValueDomain;
                    break;
                case Enums.DomainType.Range:
                    RangeDomainImpl newRangeDomain = new RangeDomainImpl();
                    newRangeDomain.FieldType = value;
                    newModel = newRangeDomain;
                    break;
                default:
                    throw new NotSupportedException();
            }

            // Transfer all supported properties
            newModel.Name = Name;
            newModel.OriginalName = Model.OriginalName;
            newModel.Description = Description;
            newModel.Owner = Model.Owner;
            if (newModel.MergePolicy != MergePolicy)
                newModel.MergePolicy = MergePolicy;
            if (newModel.SplitPolicy != SplitPolicy)
                newModel.SplitPolicy = SplitPolicy;

            // Captured before the swap because FieldType reads through Model.
            Enums.DomainFieldType oldFieldType = Model.FieldType;
            Model = newModel;
            if (newModel is RangeDomainImpl rangeDomain)
            {
                // When the old and new types share a group, bounds the user already entered are
                // kept; otherwise the new model's defaults are used. Assigning through the setters
                // converts and validates the bounds against the new type, minimum first. The
                // maximum setter then rechecks the minimum if it failed.
                bool sameGroup = FieldTypesGroups.Any(g => g.Contains(oldFieldType) && g.Contains(value));
                MinValue = sameGroup && MinValue != null ? MinValue : rangeDomain.MinValue;
                MaxValue = sameGroup && MaxValue != null ? MaxValue : rangeDomain.MaxValue;
            }
            else
            {
                // Coded value domains have no bounds, so leftover bound errors would otherwise
                // still count toward HasErrors.
                Messages.ClearErrors(nameof(MinValue));
                Messages.ClearErrors(nameof(MaxValue));
            }

            // Available limits depend on the field type, so they are refreshed together with the
            // bounds.
            OnPropertyChanged(new string[] { nameof(FieldType), nameof(AvailableMinimum), nameof(AvailableMaximum), nameof(MinValue), nameof(MaxValue) });

            // ValueType is read from the new model, so its change is raised by hand.
            NotifyValueTypeReset();
            // Rebuilds the rows from the converted codes now stored in the new model.
            if (Type == Enums.DomainType.CodedValue)
                _codedValueEntries.SetCodedValuesToModel();
        }
    }

    public Enums.DomainMergePolicy MergePolicy
    {
        get { return Model.MergePolicy; }
        set
        {
            // As with Type, an undefined value throws before the read-only test.
            if (!Enum.IsDefined(typeof(Enums.DomainMergePolicy), value))
                throw new InvalidEnumArgumentException(nameof(value), (int)value, typeof(Enums.DomainMergePolicy));
            if (IsReadonly || Model.MergePolicy == value)
                return;

            OnPropertyChanging(nameof(MergePolicy));
            Model.MergePolicy = value;
            OnPropertyChanged(nameof(MergePolicy));
            OnPropertyChanged(nameof(NeedsSave));
            StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.DomainMergePolicyChanged);
        }
    }

    public Enums.DomainSplitPolicy SplitPolicy
    {
        get { return Model.SplitPolicy; }
        set
        {
            if (!Enum.IsDefined(typeof(Enums.DomainSplitPolicy), value))
                throw new InvalidEnumArgumentException(nameof(value), (int)value, typeof(Enums.DomainSplitPolicy));
            if (IsReadonly || Model.SplitPolicy == value)
                return;

            OnPropertyChanging(nameof(SplitPolicy));
            Model.SplitPolicy = value;
            OnPropertyChanged(nameof(SplitPolicy));
            OnPropertyChanged(nameof(NeedsSave));
            StatisticsManager.IncreaseValue(ToolName, StatisticsPropertyType.DomainSplitPolicyChanged);
        }
    }

    public object MinValue
    {
        get
        {
            // A coded value domain has no bounds, so null is returned even when _minValue still
            // holds an old value.
            if (Type != Enums.DomainType.Range)
                return null;
            return _minValue;
        }
        set
        {
            // Only range domains accept bounds, and the cast below relies on this check.
            if (Type != Enums.DomainType.Range)
                throw new NotSupportedException();
            if (IsReadonly)
                return;

            RangeDomainImpl rangeDomain = (RangeDomainImpl)Model;

            // Ensure value is correctly converted before using it
            if (rangeDomain.TryConvertValue(value, out var convertedValue))
                value = convertedValue;

            OnPropertyChanging(nameof(MinValue));
            // The typed value is always stored for display, even when it is invalid.
            _minValue = value;

            // Only a valid value reaches the model; an invalid one leaves the model's last good
            // bound in place.
            if (ValidateMinValue(value))
                rangeDomain.MinValue = value;

            // A new minimum can resolve an ordering error on the maximum. For example, with min 10
            // and max 5 the maximum carries an order error; entering 3 as minimum revalidates 5,
            // clears the error and writes 5 to the model.
            if (GetErrors(nameof(MaxValue)).OfType<object>().Any() && ValidateMaxValue(MaxValue))
                rangeDomain.MaxValue = MaxValue;

            // Validation can change errors on both bounds, so both are raised.
            OnPropertyChanged(nameof(MinValue));
            OnPropertyChanged(nameof(MaxValue));
        }
    }

    public object MaxValue
    {
        get
        {
            if (Type != Enums.DomainType.Range)
                return null;
            return _maxValue;
        }
        set
        {
            if (Type != Enums.DomainType.Range)
                throw new NotSupportedException();
            if (IsReadonly)
                return;

            RangeDomainImpl rangeDomain = (RangeDomainImpl)Model;

            // Ensure value is correctly converted before using it
            if (rangeDomain.TryConvertValue(value, out var convertedValue))
                value = convertedValue;

            OnPropertyChanging(nameof(MaxValue));
            _maxValue = value;

            // Mirrors MinValue: the model gets the value only if it validates, and a failing
            // minimum is then rechecked against the new maximum.
            if (ValidateMaxValue(value))
                rangeDomain.MaxValue = value;

            if (GetErrors(nameof(MinValue)).OfType<object>().Any() && ValidateMinValue(MinValue))
                rangeDomain.MinValue = MinValue;

            OnPropertyChanged(nameof(MaxValue));
            OnPropertyChanged(nameof(MinValue));
        }
    }

    private bool ValidateMinValue(object newValue)
    {
        // Errors are rebuilt from scratch on each call. A null value does not return early, so the
        // conversion check still runs for it.
        Messages.ClearErrors(nameof(MinValue));
        if (newValue == null)
            Messages.SetErrors(nameof(MinValue), new[] { DomainRes.Domain_MinValue_Error_Null });
        if (!Model.TryConvertValue(newValue, out var convertedNewValue))
            Messages.SetErrors(nameof(MinValue), new[] { string.Format(DomainRes.Domain_MinValue_Error_InvalidFormat, AvailableMinimum, AvailableMaximum) });
        else if (Model.TryConvertValue(MaxValue, out var convertedMaxValue) && Model.Comparer.Compare(convertedNewValue, convertedMaxValue) > 0)
            Messages.SetErrors(nameof(MinValue), new[] { DomainRes.Domain_Error_MinMaxOrder });
        OnPropertyChanged(nameof(Error), nameof(HasErrors));
        // True when no minimum error remains, which lets the setter write the value to the model.
        return !Messages.HasErrors(nameof(MinValue));
    }

    private bool ValidateMaxValue(object newValue)
    {
        Messages.ClearErrors(nameof(MaxValue));
        if (newValue == null)
            Messages.SetErrors(nameof(MaxValue), new[] { DomainRes.Domain_MaxValue_Error_Null });
        if (!Model.TryConvertValue(newValue, out var convertedNewValue))
            Messages.SetErrors(nameof(MaxValue), new[] { string.Format(DomainRes.Domain_MaxValue_Error_InvalidFormat, AvailableMinimum, AvailableMaximum) });
        else if (Model.TryConvertValue(MinValue, out var convertedMinValue) && Model.Comparer.Compare(convertedNewValue, convertedMinValue) < 0)
            Messages.SetErrors(nameof(MaxValue), new[] { DomainRes.Domain_Error_MinMaxOrder });
        OnPropertyChanged(nameof(Error), nameof(HasErrors));
        return !Messages.HasErrors(nameof(MaxValue));
    }

    /// <summary>
    /// Loads the model's bounds through the setters so they are converted and validated. Setting
    /// the minimum first checks it against the previous maximum, and the maximum setter then
    /// rechecks the minimum if that failed. Non-range models leave the fields untouched, but the
    /// getters return null for them anyway.
    /// </summary>
    private void SetMinMaxToModel()
    {
        Messages.ClearErrors(nameof(MinValue));
        Messages.ClearErrors(nameof(MaxValue));
        if (Model is RangeDomainImpl rangeDomain)
        {
            MinValue = rangeDomain.MinValue;
            MaxValue = rangeDomain.MaxValue;
        }
    }

    /// <summary>
    /// Gets the entries of this coded value domain.
    /// </summary>
    /// <value>The entries.</value>
    protected internal ObservableCollection<CodedValueEntryViewModel> Entries => _codedValueEntries;
    /// <summary>
    /// Gets the entry collection view, which acts as the binding source for <see cref="System.Windows.Controls.DataGrid"/>.
    /// </summary>
    public ICollectionView EntryCollectionView { get; }
    /// <summary>
    /// Gets a value indicating whether coded values exist / has been entered.
    /// </summary>
    /// <value><c>true</c> if any coded values exist; otherwise, <c>false</c>.</value>
    public bool AnyCodedValues => Entries.Count > 0;

    /// <summary>
    /// Setting the filter refreshes the view, which runs FilterCodedValues for each row.
    /// </summary>
    public string CodedValuesFilter
    {
        get { return _codedValuesFilter; }
        set
        {
            // Null stays null while other text is trimmed. A change of letter case only is ignored
            // because of the case-insensitive comparison.
            value = (value == null) ? null : value.Trim();
            if (string.Equals(_codedValuesFilter, value, StringComparison.CurrentCultureIgnoreCase))
                return;

            OnPropertyChanging(nameof(CodedValuesFilter));
            _codedValuesFilter = value;
            OnPropertyChanged(nameof(CodedValuesFilter));

            EntryCollectionView.Refresh();
        }
    }

    public ICommand AddCodedValue
    {
        // The new row starts without a code. InsertItem gives it the model's default code and adds
        // it to the model at the end of the list. Available only for a coded value domain that is
        // not read-only.
        get => _addCodedValue ??= new RelayCommand(parameter =>
        {
            var newCodedValueEntry = new CodedValueEntryViewModel();
            newCodedValueEntry.PropertyChanged += OnCodedValueChanged;
            _codedValueEntries.Add(newCodedValueEntry);
        }, _ => CanAddCodedValue());
    }

    public ICommand MoveUp
    {
        // The parameter must be an IList of rows. Each row moves up one place in the list's order,
        // and CanMoveUp has already ensured that none is at the top.
        get => _moveUp ??= new RelayCommand(codedValueEntries =>
        {
            foreach (CodedValueEntryViewModel entry in ((IList)codedValueEntries).OfType<CodedValueEntryViewModel>())
            {
                int oldPos = Entries.IndexOf(entry);
                Entries.Move(oldPos, oldPos - 1);
            }
        }, parameter => CanMoveUp((IList)parameter));
    }

    public ICommand MoveDown
    {
        // Rows are moved in reverse order so a lower row makes room before the row above it moves.
        // For example, with rows 1 and 2 selected, row 2 goes to 3 and then row 1 goes to 2. The
        // loop bound uses the parameter's count, which CanMoveDown makes equal to the number of
        // entries.
        get => _moveDown ??= new RelayCommand(codedValueEntries =>
        {
            var items = ((IList)codedValueEntries).OfType<CodedValueEntryViewModel>().ToList();
            for (int i = ((IList)codedValueEntries).Count - 1; i >= 0; i--)
            {
                var item = items[i];
                int oldPos = Entries.IndexOf(item);
                Entries.Move(oldPos, oldPos + 1);
            }
        }, parameter => CanMoveDown((IList)parameter));
    }

    public ICommand SortByCode
    {
        get => _sortByCode ??= new RelayCommand(parameter =>
        {
            // The parameter must be a ListSortDirection; only Descending reverses the order.
            _codedValueEntries.SortByCode(((ListSortDirection)parameter) == ListSortDirection.Descending);
        }, _ => CanSortCodedValues());
    }

    public ICommand SortByDescription
    {
        get => _sortByDescription ??= new RelayCommand(parameter =>
        {
            _codedValueEntries.SortByDescription(((ListSortDirection)parameter) == ListSortDirection.Descending);
        }, _ => CanSortCodedValues());
    }

    // Visual feedback: Number of coded value entries
    public string CodedValueEntryCountText
    {
        get
        {
            // The view counts only rows that pass the filter, while Entries.Count is the total.
            ListCollectionView collectionView = (ListCollectionView)EntryCollectionView;
            int count = collectionView.Count;

            // Correct count if there is a new item placeholder
            if (collectionView.Count > 0)
            {
                object item = null;
                switch (collectionView.NewItemPlaceholderPosition)
                {
                    case NewItemPlaceholderPosition.AtBeginning:
                        item = collectionView.GetItemAt(0);
                        break;
                    case NewItemPlaceholderPosition.AtEnd:
                        item = collectionView.GetItemAt(collectionView.Count - 1);
                        break;
                }
                if (item != null && item is not CodedValueEntryViewModel)
                    count--;
            }

            return string.Format(CultureInfo.CurrentCulture, DomainRes.CodedValues_Count, count, Entries.Count);
        }
    }

    /// <summary>
    /// Validates the name.
    /// </summary>
    /// <param name="nameValidator">The name validator.</param>
    /// <param name="otherDomains">The other checked domains.</param>
    protected internal virtual void ValidateName(TextValidator nameValidator, IEnumerable<DomainViewModel> otherDomains)
    {
        // Compares only against other domains that are not deleted.
        IEnumerable<DomainViewModel> checkedDomains = otherDomains.Where(d => d != this && !d.IsDeleted).ToList();
        IEnumerable<string> checkedNames = checkedDomains.Where(d => d != this).Select(d => d.Model.OriginalName);
        IEnumerable<string> checkedOtherNames = checkedDomains.Where(d => d != this).Select(d => d.Name);
        List<string> messages = new();
        // An empty name gets only the mandatory message; the format check needs a name to test.
        if (string.IsNullOrEmpty(Name))
            messages.Add(DomainRes.Name_IsMandatory);
        else
        {
            if (nameValidator != null)
            {
                if (!nameValidator.IsValid(Name))
                    messages.Add(string.Format(DomainRes.Name_Error_Invalid_Format, nameValidator.Validate(Name)));
            }
        }
        // For a domain that exists in the database, a match against another domain's original name
        // gets its own message. Otherwise the name is compared with the others' current names,
        // using case-sensitive equality.
        if (ExistsInDatabase && checkedNames.Contains(Name))
            messages.Add(DomainRes.Name_Duplicated_InDatabase);
        else if (checkedOtherNames.Contains(Name))
            messages.Add(DomainRes.Name_Duplicated);
        // With no messages, null is passed instead of the list.
        Messages.SetErrors(nameof(Name), messages.Count > 0 ? messages : null);
        OnPropertyChanged(nameof(Error), nameof(HasErrors));
    }

    /// <summary>
    /// Handles the collection changed event for the coded values.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">Edit event arguments.</param>
    protected virtual void HandleCodedValuesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // Only rows added through the view, such as a new grid row, can get a replacement code. A
        // row whose default code already exists fails duplicate validation and receives the next
        // unused code. For example, on an Integer domain where the default d and d+1 are both in
        // use, the new row gets d+2.
        if (sender is ICollectionView && e.NewItems != null)
        {
            foreach (object newItem in e.NewItems)
            {
                CodedValueEntryViewModel entry = newItem as CodedValueEntryViewModel;
                if (entry == null)
                    continue;
                if (entry.GetErrors(nameof(CodedValueEntryViewModel.Code)).OfType<object>().Any())
                    entry.Code = GenerateNewCode();
            }
        }
        // Raised for both the source collection and the view so counts and error text stay current
        // after any change.
        OnPropertyChanged(nameof(AnyCodedValues), nameof(Entries), nameof(CodedValueEntryCountText), nameof(Error), nameof(HasErrors));
    }

    private bool CanAddCodedValue() =>
        Type == Enums.DomainType.CodedValue && !IsReadonly;

    private bool CanSortCodedValues()
    {
        switch (Type)
        {
            case Enums.DomainType.CodedValue:
                // Sorting is refused while any row has errors, because codes may not convert or
                // compare.
                if (!IsReadonly && Entries.Count > 0 && !Entries.Any(e => e.HasErrors))
                    return true;
                break;
            default:
                break;
        }
        return false;
    }

    private bool CanMoveUp(ICollection codedValueEntries)
    {
        switch (Type)
        {
            case Enums.DomainType.CodedValue:
                // Moving needs at least two rows. Every selected item must be an entry, so a
                // selected placeholder blocks the move, as does an empty selection.
                if (IsReadonly || Entries.Count < 2)
                    return false;
                var editableCodedValueEntries = ((IList)codedValueEntries).OfType<CodedValueEntryViewModel>().ToList();
                if (((IList)codedValueEntries).Count == editableCodedValueEntries.Count && editableCodedValueEntries.Count > 0)
                {
                    foreach (CodedValueEntryViewModel entry in editableCodedValueEntries)
                    {
                        // A row in edit mode must not be moved. A row at index 0, or one not found
                        // (-1), cannot move up.
                        if (entry.IsBeingEdited)
                            return false;
                        if (Entries.IndexOf(entry) <= 0)
                            return false;
                    }
                    return true;
                }
                break;
            default:
                break;
        }
        return false;
    }

    private bool CanMoveDown(ICollection codedValueEntries)
    {
        switch (Type)
        {
            case Enums.DomainType.CodedValue:
                if (IsReadonly || Entries.Count < 2)
                    return false;
                var editableCodedValueEntries = ((IList)codedValueEntries).OfType<CodedValueEntryViewModel>().ToList();
                if (((IList)codedValueEntries).Count == editableCodedValueEntries.Count && editableCodedValueEntries.Count > 0)
                {
                    foreach (CodedValueEntryViewModel entry in editableCodedValueEntries)
                    {
                        if (entry.IsBeingEdited)
                            return false;
                        int index = Entries.IndexOf(entry);
                        // A row that is missing, or is already last, cannot move down.
                        if (index < 0 || index == (Entries.Count - 1))
                            return false;
                    }
                    return true;
                }
                break;
            default:
                break;
        }
        return false;
    }

    private bool FilterCodedValues(CodedValueEntryViewModel entry)
    {
        // The view filter is valid only for coded value domains.
        if (Type != Enums.DomainType.CodedValue)
            throw new NotSupportedException();

        var filter = CodedValuesFilter;

        // An empty or whitespace filter shows everything, including non-entry items.
        if (string.IsNullOrWhiteSpace(filter))
            return true;

        if (entry == null)
            return false;

        object codedValue = entry.Code;
        string entryValueAsString = string.Empty;
        // Numeric and string codes are formatted with the current culture. Date-like codes use the
        // resource formats with invariant culture info, and a code of an unexpected CLR type
        // yields an empty string, so only the description is searched.
        switch (FieldType)
        {
            case Enums.DomainFieldType.SmallInteger:
            case Enums.DomainFieldType.Integer:
            case Enums.DomainFieldType.Single:
            case Enums.DomainFieldType.Double:
            case Enums.DomainFieldType.String:
            case Enums.DomainFieldType.BigInteger:
                entryValueAsString = Convert.ToString(codedValue, CultureInfo.CurrentCulture);
                break;
            case Enums.DomainFieldType.Date:
                if (codedValue is DateTime dateTime)
                    entryValueAsString = dateTime.ToString(DomainRes.DateTime_Format, DateTimeFormatInfo.InvariantInfo);
                break;
            case Enums.DomainFieldType.DateOnly:
                if (codedValue is DateOnly dateOnly)
                    entryValueAsString = dateOnly.ToString(DomainRes.DateOnly_Format, DateTimeFormatInfo.InvariantInfo);
                break;
            case Enums.DomainFieldType.TimeOnly:
                if (codedValue is TimeOnly timeOnly)
                    entryValueAsString = timeOnly.ToString(DomainRes.TimeOnly_Format, DateTimeFormatInfo.InvariantInfo);
                break;
            default:
                break;
        }

        // Either the code text or the description may match, ignoring case. For example, the
        // filter "ro" matches the description "Road".
        if (!string.IsNullOrEmpty(entryValueAsString) && entryValueAsString.Contains(filter, StringComparison.CurrentCultureIgnoreCase))
            return true;

        var entryValue = entry.Description;
        return !string.IsNullOrEmpty(entryValue) && entryValue.Contains(filter, StringComparison.CurrentCultureIgnoreCase);
    }

    private object GenerateNewCode()
    {
        // Each case starts at the model's default code and steps forward until it finds one not
        // yet used. Each lambda simply returns the next value. Unknown field types return null.
        var defaultCodeValue = Model.GetDefaultValue();
        var fieldType = FieldType;
        switch (fieldType)
        {
            case Enums.DomainFieldType.SmallInteger:
                return GenerateNewCode<short>(defaultCodeValue, (val) => val = (short)(val + 1));
            case Enums.DomainFieldType.Integer:
                return GenerateNewCode<int>(defaultCodeValue, (val) => val = val + 1);
            case Enums.DomainFieldType.Single:
                return GenerateNewCode<float>(defaultCodeValue, (val) => val = val + 1f);
            case Enums.DomainFieldType.Double:
                return GenerateNewCode<double>(defaultCodeValue, (val) => val = val + 1d);
            case Enums.DomainFieldType.String:
                // String codes ignore the model default and start at "Code_1". The step parses the
                // digits after the prefix and adds one, so with "Code_1" and "Code_2" taken, the
                // result is "Code_3".
                int count = 1;
                return GenerateNewCode<string>(_codeFormat + count.ToString(CultureInfo.InvariantCulture), (val) =>
                {
                    string newValue = _codeFormat;
                    var valueString = val;
                    int valueFormatLeft = _codeFormat.Length;
                    int myValue = int.Parse(valueString.Substring(valueFormatLeft, valueString.Length - valueFormatLeft), NumberStyles.Integer, CultureInfo.InvariantCulture) + 1;
                    return newValue + myValue.ToString(CultureInfo.InvariantCulture);
                });
            case Enums.DomainFieldType.Date:
                return GenerateNewCode<DateTime>(defaultCodeValue, (val) => val.Add(_secondTimeSpan));
            case Enums.DomainFieldType.BigInteger:
                return GenerateNewCode<long>(defaultCodeValue, (val) => val = val + 1L);
            case Enums.DomainFieldType.DateOnly:
                return GenerateNewCode<DateOnly>(defaultCodeValue, (val) => val.AddDays(1));
            case Enums.DomainFieldType.TimeOnly:
                return GenerateNewCode<TimeOnly>(defaultCodeValue, (val) => val.Add(_secondTimeSpan));
        }
        return null;
    }

    private object GenerateNewCode<TCode>(object defaultValue, Func<TCode, TCode> incrementFunc)
    {
        // The default value must already be of type TCode, or this cast throws.
        TCode ret = (TCode)defaultValue; // New code starts equal to provided value
        // Uses the model's comparer when it supports TCode; otherwise HashSet falls back to
        // default equality.
        var existingValuesAsTCode = new HashSet<TCode>(Model.Comparer as IEqualityComparer<TCode>);
        // Only rows attached to this owner (Index of 0 or more) count as taken. Codes that do not
        // convert are skipped.
        foreach (CodedValueEntryViewModel entry in Entries.Where(x => x.Index >= 0))
        {
            if (Model.TryConvertValue(entry.Code, out var existingCodedValue))
                existingValuesAsTCode.Add((TCode)existingCodedValue);
        }
        while (existingValuesAsTCode.Contains(ret)) // and while it exists, increment the code
            ret = incrementFunc(ret);
        return ret;
    }

    private void SetCodedValuesToModel()
    {
        // Range models have no coded values to reload.
        if (Model is not CodedValueDomain2)
            return;

        _codedValueEntries.SetCodedValuesToModel();
    }

    private void OnCodedValueChanged(object sender, EventArgs args)
    {
        // Any row edit is reported as a change of Model, so bindings on the whole domain update.
        OnPropertyChanged(nameof(Model));
    }

    public override bool HasErrors
    {
        get
        {
            // For a coded value domain, an error on any row also counts.
            if (base.HasErrors)
                return true;
            if (Type == Enums.DomainType.CodedValue)
                return Entries.Any(x => x.HasErrors);
            return false;
        }
    }

    public string Error
    {
        get
        {
            // Duplicate messages are removed. Row code and description messages follow the
            // domain's own, and the result is one newline-separated string, empty when there are
            // none.
            IEnumerable<string> ret = Messages.GetMessages().Select(m => m.Message).Distinct(StringComparer.CurrentCulture);
            if (Type == Enums.DomainType.CodedValue)
                ret = ret.Concat(Entries.Where(x => x.Messages.HasMessages())
                    .SelectMany(x => x.Messages.GetMessages(CodedValueEntryViewModel.PropertyNames.Code).Select(e => e.Message)
                        .Concat(x.Messages.GetMessages(CodedValueEntryViewModel.PropertyNames.Description).Select(e => e.Message)))
                    .Distinct(StringComparer.CurrentCulture));
            return string.Join(Environment.NewLine, ret).Trim();
        }
    }

    /// <summary>
    /// ValidateName uses this to decide whether to check against other domains' original names.
    /// </summary>
    public bool ExistsInDatabase => Model.IsEnabled;

    public bool IsDeleted
    {
        get => _isDeleted;
        set
        {
            // A change is raised only when the value actually changes.
            if (value == _isDeleted)
                return;
            OnPropertyChanging(nameof(IsDeleted));
            _isDeleted = value;
            OnPropertyChanged(nameof(IsDeleted));
        }
    }

    /// <summary>
    /// Determines whether the properties are readonly.
    /// </summary>
    public bool IsReadonly { get; set; }

    /// <summary>
    /// Null when the field type has no entry in the limits table. These values appear in the
    /// invalid-format bound messages.
    /// </summary>
    public object AvailableMinimum => DomainFieldExtensions.MinValues.TryGetValue(FieldType, out var availableMinimum) ? availableMinimum : null;

    public object AvailableMaximum => DomainFieldExtensions.MaxValues.TryGetValue(FieldType, out var availableMaximum) ? availableMaximum : null;

    public Enums.DomainValueType ValueType => Model.ValueType;

    /// <summary>
    /// Called to indicate the Errors property or the Item[String] indexer property has changed.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    protected internal void RaiseErrorsChanged(string propertyName = "")
    {
        OnErrorsChanged(propertyName);
        OnPropertyChanged(nameof(Error), nameof(HasErrors));
    }

    private void NotifyValueTypeReset()
    {
        OnPropertyChanging(nameof(ValueType));
        OnPropertyChanged(nameof(ValueType));
    }

    /// <summary>
    /// Resets this instance to prepare for a new process.
    /// </summary>
    public void Reset()
    {
        // The originals must be restored first, because the bound and row reloads below read from
        // the model.
        Model.RestoreOriginals();

        SetMinMaxToModel();

        SetCodedValuesToModel();

        // Every property may differ after the restore, so all are raised.
        OnPropertyChanged(string.Empty);
    }

    /// <summary>
    /// Names of properties.
    /// </summary>
    /// <seealso cref="DomainViewModel"/>
    /// <remarks>
    /// Useful to reference a property in XAML.
    /// </remarks>
    public abstract class PropertyNames
    {
        /// <summary>
        /// Names come from member expressions, so they stay correct when a property is renamed.
        /// </summary>
        public static readonly string Description = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, string>(d => d.Description);
        public static readonly string Name = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, string>(d => d.Name);
        public static readonly string Type = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, Enums.DomainType>(d => d.Type);
        public static readonly string FieldType = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, Enums.DomainFieldType>(d => d.FieldType);
        public static readonly string MergePolicy = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, Enums.DomainMergePolicy>(d => d.MergePolicy);
        public static readonly string SplitPolicy = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, Enums.DomainSplitPolicy>(d => d.SplitPolicy);
        public static readonly string MinValue = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, object>(d => d.MinValue);
        public static readonly string MaxValue = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, object>(d => d.MaxValue);
        public static readonly string ValueType = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, Enums.DomainValueType>(d => d.ValueType);
        public static readonly string NeedsSave = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, bool>(d => d.NeedsSave);
        public static readonly string IsDeleted = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, bool>(d => d.IsDeleted);
        /// <summary>
        /// Resolved on the base validation type because HasErrors is declared there.
        /// </summary>
        public static readonly string HasErrors = ReflectionNameHelper.GetMemberNameWithArg<BaseValidationViewModel, bool>(w => w.HasErrors);
        public static readonly string Error = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, string>(w => w.Error);
        public static readonly string EntryCollectionView = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, ICollectionView>(d => d.EntryCollectionView);
        public static readonly string CodedValueEntryCountText = ReflectionNameHelper.GetMemberNameWithArg<DomainViewModel, string>(d => d.CodedValueEntryCountText);
    }

    /// <summary>
    /// A <see cref="CodedValueEntryViewModel"/> <see cref="ObservableCollection{T}"/> for <see cref="DomainViewModel"/>.
    /// </summary>
    public class CodedValueEntryViewModelObservableCollection : ObservableCollection<CodedValueEntryViewModel>
    {
        /// <summary>
        /// Property names raised for bindings after the overrides below change the list.
        /// </summary>
        private const string CountString = "Count"; // Name of the count property
        private const string IndexerName = "Item[]"; // Name of the indexer property
        private readonly DomainViewModel _owner;

        /// <summary>
        /// Occurs when a coded value is changed within this collection.
        /// </summary>
        public event EventHandler CodedValueChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="CodedValueEntryViewModelObservableCollection"/> class
        /// with the coded values of the owner's domain.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public CodedValueEntryViewModelObservableCollection(DomainViewModel owner)
        {
            // The owner is stored before reading, because ReadCodedValues reads its Model.
            _owner = owner;
            ReadCodedValues();
        }

        /// <summary>
        /// Null when the owner's Model is a range domain. The overrides then change only the
        /// in-memory list.
        /// </summary>
        private CodedValueDomain2 CodedValueDomain => _owner.Model as CodedValueDomain2;

        // Event invocation method
        public void OnCodedValueChanged(object codedValue, PropertyChangedEventArgs args)
        {
            // Forwards a row change with the row as sender and no event arguments.
            EventHandler handler = CodedValueChanged;
            if (handler == null)
                return;
            handler(codedValue, null);
        }

        public void SortByCode(bool descending)
        {
            // Throws if called while a CollectionChanged handler is running and more than one
            // handler is attached.
            CheckReentrancy();
            CodedValueDomain2 codedValueDomain = CodedValueDomain;
            // Without a coded value model, rows are sorted in memory by code and re-indexed in
            // their new order.
            if (codedValueDomain == null)
            {
                List<CodedValueEntryViewModel> entries;
                if (descending)
                    entries = Items.OrderByDescending(entry => entry.Code, Comparer<object>.Default).ToList();
                else
                    entries = Items.OrderBy(entry => entry.Code, Comparer<object>.Default).ToList();

                Items.Clear();
                for (int i = 0; i < entries.Count; i++)
                {
                    Items.Insert(i, entries[i]);
                    ResetEntry(entries[i], _owner, i);
                }
            }
            else
            {
                // Items.Clear bypasses ClearItems so the model keeps its codes. The model sorts
                // itself, and the rows are rebuilt from it as new instances.
                Items.Clear();
                codedValueDomain.SortByValue(descending);
                // Refresh
                ReadCodedValues();
            }
            // Notify
            OnPropertyChanged(new PropertyChangedEventArgs(CountString));
            // A single Reset tells views to reload the whole list.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void SortByDescription(bool descending)
        {
            CheckReentrancy();
            CodedValueDomain2 codedValueDomain = CodedValueDomain;
            if (codedValueDomain == null)
            {
                List<CodedValueEntryViewModel> entries;
                if (descending)
                    entries = Items.OrderByDescending(entry => entry.Description, StringComparer.CurrentCulture).ToList();
                else
                    entries = Items.OrderBy(entry => entry.Description, StringComparer.CurrentCulture).ToList();

                Items.Clear();
                for (int i = 0; i < entries.Count; i++)
                {
                    Items.Insert(i, entries[i]);
                    ResetEntry(entries[i], _owner, i);
                }
            }
            else
            {
                Items.Clear();
                codedValueDomain.SortByName(descending);
                // Refresh
                ReadCodedValues();
            }
            // Notify
            OnPropertyChanged(new PropertyChangedEventArgs(CountString));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Rebuilds the rows from the model's coded values. Items.Clear is used so the model itself
        /// is not emptied.
        /// </summary>
        internal void SetCodedValuesToModel()
        {
            Items.Clear();
            ReadCodedValues();
            OnPropertyChanged(new PropertyChangedEventArgs(CountString));
            OnPropertyChanged(new PropertyChangedEventArgs(IndexerName));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Clears the items.
        /// </summary>
        protected override void ClearItems()
        {
            CheckReentrancy();
            // Detaches each row so it no longer counts as attached, then empties both the list and
            // the coded value model. Any Clear on this collection therefore also deletes the
            // model's coded values.
            foreach (CodedValueEntryViewModel entry in Items)
                ResetEntry(entry);
            Items.Clear();
            CodedValueDomain2 codedValueDomain = CodedValueDomain;
            if (codedValueDomain != null)
                codedValueDomain.Clear();
            OnPropertyChanged(new PropertyChangedEventArgs(CountString));
            OnPropertyChanged(new PropertyChangedEventArgs(IndexerName));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Inserts an item at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        protected override void InsertItem(int index, CodedValueEntryViewModel item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            CheckReentrancy();
            Items.Insert(index, item);
            // The row is detached while its code is defaulted and then attached again by the
            // re-index loop below.
            ResetEntry(item);
            CodedValueDomain2 codedValueDomain = CodedValueDomain;
            if (codedValueDomain != null)
            {
                if (item.Code == null)
                    item.Code = codedValueDomain.GetDefaultValue();
                // The model receives the entry at the same position as the list, keeping both in
                // the same order.
                codedValueDomain.InsertEntry(index, item.Code, item.Description);
            }
            // Rows from the insertion point onward shift by one. For example, inserting at 1 into
            // A, B leaves A at 0, puts the new row at 1 and moves B to 2.
            for (int i = index; i < Count; i++)
                ResetEntry(Items[i], _owner, i);
            // The new row is checked against all rows, including itself.
            item.ValidateForDuplicatedCodedValues(Items);
            OnPropertyChanged(new PropertyChangedEventArgs(CountString));
            OnPropertyChanged(new PropertyChangedEventArgs(IndexerName));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index));
        }

        /// <summary>
        /// Moves the item at the specified index to a new location in the collection.
        /// </summary>
        /// <param name="oldIndex">The zero-based index specifying the location of the item to be moved.</param>
        /// <param name="newIndex">The zero-based index specifying the new location of the item.</param>
        protected override void MoveItem(int oldIndex, int newIndex)
        {
            CheckReentrancy();
            // Only the moved row and the row now at oldIndex are re-indexed, which covers the
            // one-step moves that MoveUp and MoveDown make.
            CodedValueEntryViewModel movingItem = Items[oldIndex];
            Items.RemoveAt(oldIndex);
            Items.Insert(newIndex, movingItem);
            movingItem.Index = newIndex;
            Items[oldIndex].Index = oldIndex;

            CodedValueDomain2 codedValueDomain = CodedValueDomain;
            if (codedValueDomain != null) // Works only for CodedValueDomain Model
            {
                // The model entry is removed and reinserted so the model's order matches the list.
                codedValueDomain.RemoveAt(oldIndex);
                codedValueDomain.InsertEntry(newIndex, movingItem.Code, movingItem.Description);
            }

            // The count is unchanged by a move, so only the indexer change is raised.
            OnPropertyChanged(new PropertyChangedEventArgs(IndexerName));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, movingItem, newIndex, oldIndex));
        }

        /// <summary>
        /// Removes the item at the specified index.
        /// </summary>
        /// <param name="index">The index.</param>
        protected override void RemoveItem(int index)
        {
            CheckReentrancy();
            CodedValueEntryViewModel removingItem = Items[index];
            // The removed row is detached before it leaves the list.
            ResetEntry(removingItem);
            Items.RemoveAt(index);
            CodedValueDomain2 codedValueDomain = CodedValueDomain;
            if (codedValueDomain != null)
                codedValueDomain.RemoveAt(index);
            // Rows after the removed one get new indices. Every row is revalidated, because
            // removing a row can clear a duplicate: with codes 5, 5, 7, removing the first 5
            // leaves the other 5 valid.
            for (int i = 0; i < Count; i++)
            {
                if (i >= index)
                    ResetEntry(Items[i], _owner, i);
                Items[i].ValidateForDuplicatedCodedValues(Items);
            }
            OnPropertyChanged(new PropertyChangedEventArgs(CountString));
            OnPropertyChanged(new PropertyChangedEventArgs(IndexerName));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removingItem, index));
        }

        /// <summary>
        /// Replaces the item at the specified index with the specified item.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="item">The item.</param>
        protected override void SetItem(int index, CodedValueEntryViewModel item)
        {
            if (item == null)
                throw new ArgumentNullException("item");
            CheckReentrancy();
            CodedValueEntryViewModel oldItem = Items[index];
            // Both the old and the new row are detached first, and the new row is attached again
            // once the model holds its code and name.
            ResetEntry(oldItem);
            ResetEntry(item);
            Items[index] = item;
            CodedValueDomain2 codedValueDomain = CodedValueDomain;
            if (codedValueDomain != null)
            {
                if (item.Code == null)
                    item.Code = codedValueDomain.GetDefaultValue();
                codedValueDomain.SetValue(index, item.Code);
                codedValueDomain.SetName(index, item.Description);
            }
            ResetEntry(item, _owner, index);
            item.ValidateForDuplicatedCodedValues(Items);
            OnPropertyChanged(new PropertyChangedEventArgs(IndexerName));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, item, oldItem, index));
        }

        /// <summary>
        /// Fills Items directly, without raising events, so callers raise Reset afterwards. Without
        /// a coded value model, the list is left as it is.
        /// </summary>
        private void ReadCodedValues()
        {
            CodedValueDomain2 codedValueDomain = CodedValueDomain;
            if (codedValueDomain == null)
                return;

            for (int codeIndex = 0; codeIndex < codedValueDomain.Count; codeIndex++)
            {
                (object value, string name) = codedValueDomain.GetCodeAndName(codeIndex);
                var entry = new CodedValueEntryViewModel()
                {
                    Code = value,
                    Description = name
                };
                // Rows read from the model report edits through this collection's
                // CodedValueChanged event.
                entry.PropertyChanged += OnCodedValueChanged;
                ResetEntry(entry, _owner, codeIndex);
                // Each row is checked only against the rows read before it, so of two equal codes
                // the later one is the one checked against the other.
                entry.ValidateForDuplicatedCodedValues(Items);
                Items.Insert(codeIndex, entry);
            }
        }

        /// <summary>
        /// Called with defaults, this detaches a row: Index becomes -1 and Owner null.
        /// </summary>
        private static void ResetEntry(CodedValueEntryViewModel entry, DomainViewModel owner = null, int index = -1)
        {
            entry.Index = index;
            entry.Owner = owner;
        }
    }
}
