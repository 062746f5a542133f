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
using static SoldeVik.TelroDor.Internal.AsyncProperties;

#nullable enable

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro;

public sealed class AttributesViewModel : ObjectInfoViewModel
{
    private ICommand? _applyEditsCommand;
    private ICommand? _discardEditsCommand;
    private ICommand? _copyCommand;
    private ICommand? _copyAllCommand;

    public AttributesViewModel(IdentifyObjectViewModel parent, AttributesFilterViewModel filter)
        : base(parent, Properties.Resources.TextAttributes)
    {
        _isSupported = true;

        Filter = filter;

        Attributes = AsyncPropertyFactory.CreateAsyncProperty(
            async () =>
            {
                ObservableCollection<AttributeViewModel> attributes = [];
                ICollectionView collectionView = CollectionViewSource.GetDefaultView(attributes);

                if (collectionView is ICollectionViewLiveShaping liveShaping)
                {
                    liveShaping.IsLiveSorting = (true);
                    liveShaping.IsLiveFiltering = (true);
                }

                collectionView.Filter = FilterAttributes;
                if (Filter != null)
                {
                    Filter.FilterChanged += OnFilterChanged;
                    Filter.IsFilterActive = (true);
                }

                IFieldInfo[] rows = await _parent.Model.GetRowValues();

                if (rows is null)
                {
                    return null;
                }

                foreach (IFieldInfo row in rows)
                {
                    // Creates AttributeViewModel with the class corresponding to the field data type
                    AttributeViewModel attribute = row.FieldType switch
                    {
                        Objects.Data.FieldType.SmallInteger => new Int16AttributeViewModel(row, this),
                        Objects.Data.FieldType.Integer => new Int32AttributeViewModel(row, this),
                        Objects.Data.FieldType.Single => new SingleAttributeViewModel(row, this),
                        Objects.Data.FieldType.Double => new DoubleAttributeViewModel(row, this),
                        Objects.Data.FieldType.String => new StringAttributeViewModel(row, this),
                        Objects.Data.FieldType.Date => new DateTimeAttributeViewModel(row, this),
                        Objects.Data.FieldType.Blob => new BlobAttributeViewModel(row, this),
                        Objects.Data.FieldType.Raster => new RasterAttributeViewModel(row, this),
                        Objects.Data.FieldType.GUID => new GuidAttributeViewModel(row, this),
                        Objects.Data.FieldType.BigInteger => new Int64AttributeViewModel(row, this),
                        Objects.Data.FieldType.DateOnly => new DateTimeAttributeViewModel(row, this),
                        Objects.Data.FieldType.TimeOnly => new DateTimeAttributeViewModel(row, this),
                        Objects.Data.FieldType.TimestampOffset => new ZonedDateTimeAttributeViewModel(row, this),
                        _ => new UnknownAttributeViewModel(row, this),
                    };

                    attribute.Initialize();

                    attributes.Add(attribute);
                }

                ApplyAttributeFilter();

                return attributes;
            },
            null);
    }

    public override bool IsEditable => _parent.Model.CanEdit();

    public bool IsDirty => _parent.Model.HasEdits();

    public bool CanApply => _parent.Model.HasEdits() && Attributes.IsValueCreated && !Attributes.Value.Any(x => x.IsInvalid);

    public ICommand ApplyEditsCommand => _applyEditsCommand ??= AsyncCommandFactory.CreateAsyncCommand(Apply, null, false);

    internal async Task<bool> Apply()
    {
        if (!IsEditable)
        {
            return false;
        }

        try
        {
            Statistic.RecordStart(nameof(Apply), StatisticsPropertyType.ApplyEdits);

            bool hasDisplayFieldEdits = Attributes.Value.Any(x => x.Model.IsDirty && x.Model.IsDisplayField);

            bool result = await _parent.Model.EditApply();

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
            Statistic.RecordEnd(nameof(Apply), false);
        }
    }


    public ICommand DiscardEditsCommand
        => _discardEditsCommand ??= new RelayCommand(
            () =>
            {
                Discard();
            },
            null);


    internal void Discard()
    {
        try
        {
            Statistic.RecordStart(nameof(Discard), StatisticsPropertyType.DiscardEdits);

            _parent.Model.EditReset();

            Refresh();
        }
        catch (Exception exc)
        {
            Log.Error(exc, nameof(Discard));
        }
        finally
        {
            Statistic.RecordEnd(nameof(Discard), false);
        }
    }

    public void Reload()
    {
        if (!Attributes.IsValueCreated)
        {
            return;
        }

        foreach (AttributeViewModel attribute in Attributes.Value)
        {
            attribute.Reload();
        }
    }

    internal void ChangeSubtype(AttributeViewModel subtype)
    {
        if (!Attributes.IsValueCreated)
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

    internal void Refresh() => NotifyPropertyChanged(nameof(IsEditable), nameof(IsDirty));

    public AttributesFilterViewModel? Filter { get; }

    public AsyncProperty<ObservableCollection<AttributeViewModel>> Attributes { get; }

    public ICommand CopyCommand
        => _copyCommand ??= CommandBase.CreateCommand2<IList?>(p =>
            {
                try
                {
                    Statistic.RecordStart(nameof(CopyCommand), StatisticsPropertyType.CopySelectedAttributes);

                    Publish(p.OfType<AttributeViewModel>());
                }
                catch (Exception exc)
                {
                    LogError(Logger, exc);
                }
                finally
                {
                    Statistic.RecordEnd(nameof(CopyCommand), false);
                }
            },
            null);

    public ICommand CopyAllCommand => _copyAllCommand ??= AsyncCommandFactory.CreateAsyncCommand(CopyAll, null, false);

    internal async Task CopyAll()
    {
        try
        {
            Statistic.RecordStart(nameof(CopyAll), StatisticsPropertyType.CopyAttributes);

            ObservableCollection<AttributeViewModel> attributes = await Attributes;

            Publish(attributes.Where(attribute => attribute.Enabled
                && attribute.FieldType != Objects.Data.FieldType.Blob
                && attribute.FieldType != Objects.Data.FieldType.Raster));
        }
        catch (Exception exc)
        {
            LogError(Logger, exc);
        }
        finally
        {
            Statistic.RecordEnd(nameof(CopyAll), false);
        }
    }

    private bool FilterAttributes(object obj)
    {
        AttributesFilterViewModel? filter = Filter;

        if (filter is null)
        {
            return true;
        }

        string filterByClassField = filter.AttributeName;
        IList<FieldFilterType>? attributeValues = filter.AttributeValues;

        if (obj is not AttributeViewModel viewModel)
        {
            return false;
        }

        if (!filter.ShowAllFieldsLayers && !viewModel.Enabled)
        {
            return false;
        }

        if (!string.IsNullOrWhiteSpace(filterByClassField) &&
            !viewModel.FieldName.Contains(filterByClassField, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (attributeValues is null || attributeValues.Count == 0)
        {
            return true;
        }

        return attributeValues.Contains(viewModel.FieldType.ToFieldFilterType());
    }

    private void OnFilterChanged(object? sender, EventArgs e)
    {
        if (!Attributes.IsValueCreated)
        {
            return;
        }

        CollectionViewSource.GetDefaultView(Attributes.Value).Refresh();
    }
}
