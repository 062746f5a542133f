/*
 * Builds the attribute list of one identified object and serves it to an identify panel. An async
 * property asks the parent's model for its fields, wraps each one in a view model chosen by field
 * type, and exposes them through a live-filtered default collection view. When the filter changes,
 * that view is refreshed. The filter predicate combines hidden-item visibility, a case-insensitive
 * name match and a set of field type categories. Apply, discard and copy commands act on the
 * parent's model or on the clipboard, and each one counts a statistic and commits statistics in a
 * finally block.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Data;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using System.Windows;
using static SoldeVik.TelroDor.Internal.AsyncProperties;

#nullable enable

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

public sealed class AttributesViewModel : ObjectInfoViewModel
{
    /// <summary>
    /// Each command is created on its first get and then reused through the ??= in its property.
    /// </summary>
    private ICommand? _applyEditsCommand;
    private ICommand? _discardEditsCommand;
    private ICommand? _copyCommand;
    private ICommand? _copyAllCommand;

    public AttributesViewModel(IdentifyObjectViewModel parent, AttributesFilterViewModel filter)
        : base(parent, IdentifyProResources.IdentifyPro_Attributes_Caption)
    {
        _isSupported = true;

        Filter = filter;

        // The loader creates the collection and its view before any rows are added, so the filter
        // and live shaping are already in place when items arrive. It also subscribes
        // OnFilterChanged to the filter's event.
        Attributes = AsyncPropertyFactory.CreateAsyncProperty(
            async () =>
            {
                ObservableCollection<AttributeViewModel> attributes = [];
                ICollectionView collectionView = CollectionViewSource.GetDefaultView(attributes);

                // Live sorting and filtering let the view re-sort and re-filter items whose
                // properties change, without a manual Refresh. They are only switched on when the
                // view supports them.
                if (collectionView is ICollectionViewLiveShaping liveShaping)
                {
                    liveShaping.IsLiveSorting = (true);
                    liveShaping.IsLiveFiltering = (true);
                }

                collectionView.Filter = FilterAttributes;
                if (Filter != null)
                {
                    Filter.FilterChanged += OnFilterChanged;
                }

                IFieldInfo[] rows = await _parent.Model.GetAttributes();

                // A null array from the model makes the property's value null rather than an empty
                // collection.
                if (rows is null)
                {
                    return null;
                }

                // Each row becomes one view model. Date, DateOnly and TimeOnly all use
                // DateTimeAttributeViewModel, and any type not listed falls back to the base
                // AttributeViewModel.
                foreach (IFieldInfo row in rows)
                {
                    // Creates AttributeViewModel with the class corresponding to the field data type
                    AttributeViewModel attribute = row.Type switch
                    {
                        Objects.Data.FieldType.SmallInteger => new Int16AttributeViewModel(row, this),
                        Objects.Data.FieldType.Integer => new Int32AttributeViewModel(row, this),
                        Objects.Data.FieldType.Single => new SingleAttributeViewModel(row, this),
                        Objects.Data.FieldType.Double => new DoubleAttributeViewModel(row, this),
                        Objects.Data.FieldType.String => new TextAttributeViewModel(row, this),
                        Objects.Data.FieldType.Date => new DateTimeAttributeViewModel(row, this),
                        Objects.Data.FieldType.Blob => new BlobAttributeViewModel(row, this),
                        Objects.Data.FieldType.Raster => new RasterAttributeViewModel(row, this),
                        Objects.Data.FieldType.GUID => new GuidAttributeViewModel(row, this),
                        Objects.Data.FieldType.BigInteger => new Int64AttributeViewModel(row, this),
                        Objects.Data.FieldType.DateOnly => new DateTimeAttributeViewModel(row, this),
                        Objects.Data.FieldType.TimeOnly => new DateTimeAttributeViewModel(row, this),
                        Objects.Data.FieldType.TimestampOffset => new DateTimeOffsetAttributeViewModel(row, this),
                        _ => new AttributeViewModel(row, this),
                    };

                    attributes.Add(attribute);
                }

                return attributes;
            },
            null);
    }

    public override bool IsEditable => _parent.Model.IsEditable;

    public bool IsDirty => _parent.Model.IsDirty;

    /// <summary>
    /// All three conditions must hold. A dirty model with one attribute reporting errors still
    /// gives false, and so does a list that has not loaded yet.
    /// </summary>
    public bool CanApply => _parent.Model.IsDirty && Attributes.IsValueProvided && !Attributes.Value.Any(x => x.HasErrors);

    public ICommand ApplyEditsCommand => _applyEditsCommand ??= AsyncCommandFactory.CreateAsyncCommand(Apply, null, false);

    /// <summary>
    /// Returns false without committing when the object is not editable. Any exception from the
    /// commit is swallowed and reported as false, while statistics are still committed.
    /// </summary>
    internal async Task<bool> Apply()
    {
        if (!IsEditable)
        {
            return false;
        }

        try
        {
            StatisticsManager.IncreaseValue(ComponentNames.IdentifyPro, StatisticsPropertyType.ApplyEdits);

            // This is read before CommitAsync, so it reflects the attribute edits about to be
            // applied.
            bool hasDisplayFieldEdits = Attributes.Value.Any(x => x.Model.IsDirty);

            bool result = await _parent.Model.CommitAsync();

            // Only a successful commit that included an attribute model edit triggers revalidation
            // of the identify selection.
            if (result && hasDisplayFieldEdits)
            {
                _parent.ReValidateIdentifySelectionRequest();
            }

            return result;
        }
        catch
        {
            return false;
        }
        finally
        {
            StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
        }
    }


    public ICommand DiscardEditsCommand
        => _discardEditsCommand ??= new RelayCommand2(
            _ =>
            {
                Discard();
            },
            null);


    /// <summary>
    /// Resets the parent model, then raises IsEditable and IsDirty notifications so bindings
    /// re-read them. Failures are logged, not rethrown.
    /// </summary>
    internal void Discard()
    {
        try
        {
            StatisticsManager.IncreaseValue(ComponentNames.IdentifyPro, StatisticsPropertyType.DiscardEdits);

            _parent.Model.Reset();

            Refresh();
        }
        catch (Exception exc)
        {
            Log.Error(exc, nameof(Discard));
        }
        finally
        {
            StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
        }
    }

    public void Reload()
    {
        // Does nothing until the attribute list has been loaded.
        if (!Attributes.IsValueProvided)
        {
            return;
        }

        foreach (AttributeViewModel attribute in Attributes.Value)
        {
            attribute.Reload();
        }
    }

    /// <summary>
    /// Reloads every attribute except the one passed in, so that attribute keeps its current value
    /// while the others re-read theirs. Does nothing before the list is loaded.
    /// </summary>
    internal void ChangeSubtype(AttributeViewModel subtype)
    {
        if (!Attributes.IsValueProvided)
        {
            return;
        }

        foreach (AttributeViewModel attribute in Attributes.Value)
        {
            if (attribute != subtype)
            {
                attribute.Reload();
            }
        }
    }

    // A field that can't be empty was left empty: its value is in error until it is given
    internal void RequiredError(AttributeViewModel attribute)
    {
        attribute.SetValueErrors(null);
        // Raising IsEditable and IsDirty lets bindings re-read the object's state after this
        // attribute's errors change.
        Refresh();
    }

    internal void Refresh() => OnPropertyChanged(nameof(IsEditable), nameof(IsDirty));

    public AttributesFilterViewModel? Filter { get; }

    public AsyncProperty<ObservableCollection<AttributeViewModel>> Attributes { get; }

    /// <summary>
    /// The parameter is the bound list of selected items. Only AttributeViewModel entries are kept,
    /// and their string forms are joined one per line. Clipboard errors are logged.
    /// </summary>
    public ICommand CopyCommand
        => _copyCommand ??= CommandBase.CreateCommand2<IList?>(p =>
            {
                try
                {
                    StatisticsManager.IncreaseValue(ComponentNames.IdentifyPro, StatisticsPropertyType.CopySelectedAttributes);

                    Clipboard.SetText(string.Join(Environment.NewLine, p.OfType<AttributeViewModel>()));
                }
                catch (Exception exc)
                {
                    Log.Error(exc);
                }
                finally
                {
                    StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
                }
            },
            null);

    public ICommand CopyAllCommand => _copyAllCommand ??= AsyncCommandFactory.CreateAsyncCommand(CopyAll, null, false);

    /// <summary>
    /// Awaits the loaded list, then copies visible attributes one per line, skipping blob and
    /// raster fields. The current text and type filters are not applied here.
    /// </summary>
    internal async Task CopyAll()
    {
        try
        {
            StatisticsManager.IncreaseValue(ComponentNames.IdentifyPro, StatisticsPropertyType.CopyAttributes);

            ObservableCollection<AttributeViewModel> attributes = await Attributes;

            Clipboard.SetText(string.Join(Environment.NewLine, attributes.Where(attribute => attribute.IsVisible
                && attribute.Type != Objects.Data.FieldType.Blob
                && attribute.Type != Objects.Data.FieldType.Raster)));
        }
        catch (Exception exc)
        {
            Log.Error(exc);
        }
        finally
        {
            StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
        }
    }

    /// <summary>
    /// Predicate for the collection view. With no filter every item shows. Otherwise, items that
    /// are not attributes are hidden, and hidden attributes show only when ShowHiddenItems is set.
    /// A non-blank text must occur in the name, ignoring case, and a null or empty type list
    /// accepts every type. For example, with text "id" and one type category, "ObjectId" shows only
    /// if its field type maps to that category.
    /// </summary>
    private bool FilterAttributes(object obj)
    {
        AttributesFilterViewModel? filter = Filter;

        if (filter is null)
        {
            return true;
        }

        string filterByClassField = filter.TextFilter;
        IList<FieldFilterType>? attributeValues = filter.FilterTypes;

        if (obj is not AttributeViewModel viewModel)
        {
            return false;
        }

        if (!filter.ShowHiddenItems && !viewModel.IsVisible)
        {
            return false;
        }

        if (!string.IsNullOrWhiteSpace(filterByClassField) &&
            !viewModel.Name.Contains(filterByClassField, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (attributeValues is null || attributeValues.Count == 0)
        {
            return true;
        }

        return attributeValues.Contains(FieldFilterTypeUtilities.GetFilterType(viewModel.Type));
    }

    private void OnFilterChanged(object? sender, EventArgs e)
    {
        if (!Attributes.IsValueProvided)
        {
            return;
        }

        // GetDefaultView returns the same view for the same collection, so this re-runs the
        // predicate on the view created in the loader.
        CollectionViewSource.GetDefaultView(Attributes.Value).Refresh();
    }
}
