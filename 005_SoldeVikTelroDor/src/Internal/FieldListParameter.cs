namespace SoldeVik.TelroDor.Internal;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;

/// <summary>
/// A parameter whose value is a collection of <see cref="IFieldDefinition"/>s.
/// </summary>
public sealed class FieldListParameter : FieldFilterBase, ISelectedFieldsParameter, IParameter, IParameterEvents, IDisposable
{
    private IEnumerable<IFieldDefinition>? _fields;

    /// <summary>
    /// Initializes a new instance of the <see cref="FieldListParameter"/> class that is required by default.
    /// </summary>
    /// <param name="dataType"></param>
    /// <param name="label"></param>
    /// <param name="type"></param>
    public FieldListParameter(string dataType, string label, ParameterType type = ParameterType.Required) :
        base(dataType, label, type, ParameterDirection.Input)
    {
        this.HostChanged += this.RefreshFields;
    }

    private async void RefreshFields(IParameter context)
    {
        try
        {
            if (context is IDataSourceCollection2)
            {
                this.ValueAsText = string.Empty;
                return;
            }

            await this.RefreshAsync();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Gets human friendly text for <see cref="SelectedFields"/>.
    /// </summary>
    public override string DisplayValue => string.Join(";", this.SelectedFields?.Select(f => f.Name) ?? Enumerable.Empty<string>());

    /// <inheritdoc />
    protected override void OnFieldsReset() => this.SelectedFields = Enumerable.Empty<IFieldDefinition>();

    /// <summary>
    /// Gets or sets the selected fields.
    /// </summary>
    public IEnumerable<IFieldDefinition> SelectedFields
    {
        get => this._fields ?? Enumerable.Empty<IFieldDefinition>();
        set
        {
            this._fields = value;
            this.ValueAsText = this._fields == null ? string.Empty : string.Join(";", this._fields.Select(f => f.Name));
            this.RaisePropertyChanged(PropertyNames2.FieldProperties2.SelectedFields);
            this.RaisePropertyChanged(PropertyNames2.Parameter.DisplayValue);
        }
    }

    /// <inheritdoc />
    protected override void OnFilterAdded(FieldType allowedFieldTypes) => this.AddFilter(allowedFieldTypes);

    /// <inheritdoc />
    protected override void OnFilterRemoved(FieldType excludedFieldTypes) => this.RemoveFilter(excludedFieldTypes);

    /// <summary>
    /// Sets the field parameter from a string value.
    /// </summary>
    /// <param name="text">A semi-colon (';') delimited list of field names.</param>
    /// <returns></returns>
    public override Task SetAsText(string? text)
    {
        this.SelectedFields = this.GetFields(text)!;
        return Task.CompletedTask;
    }

    private IFieldDefinition[]? GetFields(string? asText)
    {
        if (string.IsNullOrEmpty(asText)) return null;
        if (this.hostParameters.OfType<IDataSourceCollection2>().FirstOrDefault() is not { } source) return null;
        if (source.Sources.OfType<IFieldSource>().FirstOrDefault() is not { } fieldSource) return null;

        var fields = fieldSource.Fields;

        var fieldNames = asText.Split(';', StringSplitOptions.None).Select(i => i.Trim()).ToArray();

        return fields.Where(f => fieldNames.Contains(f.Name)).ToArray();
    }
}
