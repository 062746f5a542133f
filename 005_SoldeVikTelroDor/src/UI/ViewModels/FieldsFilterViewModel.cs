/*
 * Holds the filter state for a field list: a trimmed search text plus a set of category flags kept
 * in one FieldFilterType value, with each flag exposed as a bool toggle. Each Show*Fields property
 * sets or clears its own bit and then raises FilterChanged. An effective change of TextFilter
 * raises it too, so a listener can re-filter after every real change. The Show*FilterButton
 * properties only control whether each toggle is offered and never alter the filter.
 */
using System;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class FieldsFilterViewModel : BaseViewModel
{
    /// <summary>
    /// Every Show*Fields getter tests a bit of this single value, so its initial value decides
    /// which toggles start on.
    /// </summary>
    private FieldFilterType _filterType = FieldFilterType.All;

    private string _textFilter;
    private string _textFilterDescription;
    private string _textFilterWatermark;

    private bool _showNumericFilterButton = true;
    private bool _showTextFilterButton = true;
    private bool _showDateFilterButton = true;
    private bool _showOtherFilterButton = true;
    private bool _showSelectedOnlyFilterButton = true;
    private bool _showOnlyVisibleFilterButton = true;

    /// <summary>
    /// Not raised for caption, watermark or button-visibility changes, nor for a set that leaves
    /// the value unchanged.
    /// </summary>
    public event EventHandler FilterChanged;

    private void RaiseFilterChanged()
    {
        FilterChanged?.Invoke(this, EventArgs.Empty);
    }

    public string TextFilter
    {
        get => _textFilter;
        set
        {
            // Trimming first means surrounding spaces never count as a change; null stays null.
            value = value?.Trim();

            // The comparison ignores case, so a change of case alone is dropped: with "Abc"
            // stored, setting " abc " trims to "abc", compares equal and neither updates the
            // stored text nor raises FilterChanged.
            if (string.Equals(_textFilter, value, StringComparison.OrdinalIgnoreCase))
                return;

            SetProperty(ref _textFilter, value);
            RaiseFilterChanged();
        }
    }

    public string TextFilterDescription
    {
        // A null or empty value shows the default caption, so setting an empty string restores it.
        get => string.IsNullOrEmpty(_textFilterDescription)
            ? "Filter"
            : _textFilterDescription;
        set => SetProperty(ref _textFilterDescription, value);
    }

    public string TextFilterWatermark
    {
        get => string.IsNullOrEmpty(_textFilterWatermark)
            ? "Search..."
            : _textFilterWatermark;
        set => SetProperty(ref _textFilterWatermark, value);
    }

    /// <summary>
    /// Read-only; it changes only through the Show*Fields setters.
    /// </summary>
    public FieldFilterType FilterType => _filterType;

    /// <summary>
    /// Only decides whether the numeric toggle is offered; it leaves _filterType and FilterChanged
    /// alone.
    /// </summary>
    public bool ShowNumericFilterButton
    {
        get => _showNumericFilterButton;
        set => SetProperty(ref _showNumericFilterButton, value);
    }

    public bool ShowNumericFields
    {
        get => _filterType.HasFlag(FieldFilterType.Numeric);
        set
        {
            // Skipping a set that changes nothing keeps the notifications and FilterChanged from
            // firing needlessly.
            if (ShowNumericFields == value)
                return;

            // Changing is raised before the bit flips and Changed after it, so listeners see the
            // old state and then the new one.
            OnPropertyChanging(nameof(ShowNumericFields));

            // Only the Numeric bit moves: with Numeric|Text held, setting false leaves Text, and
            // setting true again gives Numeric|Text.
            if (value)
                _filterType |= FieldFilterType.Numeric;
            else
                _filterType &= ~FieldFilterType.Numeric;

            OnPropertyChanged(nameof(ShowNumericFields));
            RaiseFilterChanged();
        }
    }

    public bool ShowTextFilterButton
    {
        get => _showTextFilterButton;
        set => SetProperty(ref _showTextFilterButton, value);
    }

    public bool ShowTextFields
    {
        get => _filterType.HasFlag(FieldFilterType.Text);
        set
        {
            if (ShowTextFields == value)
                return;

            OnPropertyChanging(nameof(ShowTextFields));

            if (value)
                _filterType |= FieldFilterType.Text;
            else
                _filterType &= ~FieldFilterType.Text;

            OnPropertyChanged(nameof(ShowTextFields));
            RaiseFilterChanged();
        }
    }

    public bool ShowDateFilterButton
    {
        get => _showDateFilterButton;
        set => SetProperty(ref _showDateFilterButton, value);
    }

    public bool ShowDateFields
    {
        get => _filterType.HasFlag(FieldFilterType.Date);
        set
        {
            if (ShowDateFields == value)
                return;

            OnPropertyChanging(nameof(ShowDateFields));

            if (value)
                _filterType |= FieldFilterType.Date;
            else
                _filterType &= ~FieldFilterType.Date;

            OnPropertyChanged(nameof(ShowDateFields));
            RaiseFilterChanged();
        }
    }

    public bool ShowOtherFilterButton
    {
        get => _showOtherFilterButton;
        set => SetProperty(ref _showOtherFilterButton, value);
    }

    public bool ShowOtherFields
    {
        get => _filterType.HasFlag(FieldFilterType.Other);
        set
        {
            if (ShowOtherFields == value)
                return;

            OnPropertyChanging(nameof(ShowOtherFields));

            if (value)
                _filterType |= FieldFilterType.Other;
            else
                _filterType &= ~FieldFilterType.Other;

            OnPropertyChanged(nameof(ShowOtherFields));
            RaiseFilterChanged();
        }
    }

    public bool ShowSelectedOnlyFilterButton
    {
        get => _showSelectedOnlyFilterButton;
        set => SetProperty(ref _showSelectedOnlyFilterButton, value);
    }

    /// <summary>
    /// Maps to the Selected flag and follows the same set-or-clear pattern as the category toggles.
    /// </summary>
    public bool ShowSelectedOnlyFields
    {
        get => _filterType.HasFlag(FieldFilterType.Selected);
        set
        {
            if (ShowSelectedOnlyFields == value)
                return;

            OnPropertyChanging(nameof(ShowSelectedOnlyFields));

            if (value)
                _filterType |= FieldFilterType.Selected;
            else
                _filterType &= ~FieldFilterType.Selected;

            OnPropertyChanged(nameof(ShowSelectedOnlyFields));
            RaiseFilterChanged();
        }
    }

    public bool ShowOnlyVisibleFilterButton
    {
        get => _showOnlyVisibleFilterButton;
        set => SetProperty(ref _showOnlyVisibleFilterButton, value);
    }

    public bool ShowOnlyVisibleFields
    {
        get => _filterType.HasFlag(FieldFilterType.Visible);
        set
        {
            if (ShowOnlyVisibleFields == value)
                return;

            OnPropertyChanging(nameof(ShowOnlyVisibleFields));

            if (value)
                _filterType |= FieldFilterType.Visible;
            else
                _filterType &= ~FieldFilterType.Visible;

            OnPropertyChanged(nameof(ShowOnlyVisibleFields));
            RaiseFilterChanged();
        }
    }
}
