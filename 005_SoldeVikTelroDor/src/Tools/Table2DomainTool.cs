/*
 * Turns the values of a field in a table or feature class into a new geodatabase domain, either
 * coded-value or range. ConstructParameters wires the parameters so that the field choices follow
 * the chosen table and domain type. The update handlers and ValidateParameterInternal then
 * re-check each parameter against the current domain type. Execute reads the final values and has
 * the domain store create an empty domain. It fills that domain on the ArcGIS queued worker thread
 * by handing off to the coded-value or range import, and it exposes the finished domain through
 * ResultDomain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools;

internal sealed class Table2DomainTool : ToolBase
{
    /// <summary>
    /// Supplies new domains, unique names and name validation. It stays null when the parameterless
    /// constructor is used, and then no default domain name is filled in.
    /// </summary>
    private readonly GeodatabaseDomainStore _domainManager;
    public static class ParameterNames
    {
        public const string InputTable = "in_table";
        public const string ValueField = "value_field";
        public const string DescriptionField = "desc_field";
        public const string DomainName = "domain_name";
        public const string DomainDescription = "domain_desc";
        public const string DomainType = "domain_type";
    }

    /// <summary>
    /// Reset to null at the start of each Execute and set only after filling succeeds, so a run
    /// that throws leaves it null.
    /// </summary>
    public DomainDefinition ResultDomain { get; private set; }

    public override bool AddToHistory => false;

    public Table2DomainTool()
    {
    }

    public Table2DomainTool(GeodatabaseDomainStore domainManager)
    {
        _domainManager = domainManager;
    }

    /// <summary>
    /// The value and description field selectors take both the input table and the domain type as
    /// host parameters, so a change to either reaches them.
    /// </summary>
    public override IParameterCollection ConstructParameters()
    {
        var datasetOptions = new DatasetOptions();
        datasetOptions.DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table;
        var inputTableParameter = new SourceItemList(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 63008), datasetOptions, ParameterType.Required, false);

        var domainTypeParam = new EnumValueParameter<DomainType>(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 60874), ParameterType.Required, ParameterDirection.Input, null);
        // Coded value is preselected, which also keeps the description field enabled from the
        // start.
        domainTypeParam.Value = DomainType.CodedValue;

        var valueFieldParam = new FieldSelector(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 60121), ParameterType.Required, ParameterDirection.Input);
        // The first filter limits value fields to the coded-value types. Switching to Range is
        // handled later, in ValidateParameterInternal.
        valueFieldParam.AddFilters(FieldTypeSets.ForCodedValueDomain());
        valueFieldParam.AddHostParameter(inputTableParameter);
        valueFieldParam.AddHostParameter(domainTypeParam);
        // Re-validates the value field whenever a host parameter changes.
        valueFieldParam.AddUpdateHandler(new Func<Task>(valueFieldParam.Validate));

        var descriptionFieldParam = new FieldSelector(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 60577), ParameterType.Optional, ParameterDirection.Input);
        descriptionFieldParam.AddHostParameter(inputTableParameter);
        descriptionFieldParam.AddHostParameter(domainTypeParam);
        descriptionFieldParam.AddUpdateHandler(new Func<Task>(UpdateDescriptionFieldParameter));

        var domainNameParam = new FieldParameter(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 59583), ParameterType.Required, ParameterDirection.Input);
        // Suggests a free name only when a domain store is available.
        if (_domainManager != null)
            domainNameParam.Value = _domainManager.GenerateUniqueName(null);

        var domainDescriptionParam = new FieldParameter(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 58637), ParameterType.Optional, ParameterDirection.Input);

        var result = ParameterBuilderFactory.CreateCollection();
        result.Add(inputTableParameter);
        result.Add(domainTypeParam);
        result.Add(valueFieldParam);
        result.Add(descriptionFieldParam);
        result.Add(domainNameParam);
        result.Add(domainDescriptionParam);

        return result;
    }

    private Task UpdateDescriptionFieldParameter()
    {
        // A description is only meaningful for coded values, so the description selector is
        // disabled for any other domain type.
        var domainTypeParam = (EnumValueParameter<DomainType>)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decrypt("", 62013));
        ((FieldSelector)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decrypt("", 63442))).Enabled = domainTypeParam.Value == DomainType.CodedValue;

        return Task.CompletedTask;
    }


    protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
        // The domain type is read fresh on every call, because the allowed field types depend on
        // it.
        var domainType = ((EnumValueParameter<DomainType>)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decrypt("", 59971))).Value;
        // Any type other than Range, including coded value, uses the coded-value field set.
        var validFieldTypes = domainType != DomainType.Range ? FieldTypeSets.ForCodedValueDomain() : FieldTypeSets.ForRangeDomain();

        var parameterName = param.Name;
        if (parameterName == StringResourceDecoder.Decrypt("", 63220))
        {
            // Runs only when the enabled source-list parameter's first entry exposes fields. An
            // empty list or a source without fields adds no error here.
            if (param.Enabled && ((SourceItemList)param).FirstEntry is IFieldSource ft)
            {
                var fields = ft.Fields;
                // One error message covers both a source with no fields and a source whose fields
                // all have types the current domain type can't use.
                if (fields is null || fields.Length == 0)
                    result.AddError(Table2DomainMessages.NoSuitableField(), ErrorSeverity.High);
                else if (!fields.Any(f => validFieldTypes.Contains(f.FieldType)))
                    result.AddError(Table2DomainMessages.NoSuitableField(), ErrorSeverity.High);
            }
        }
        else if (parameterName == StringResourceDecoder.Decrypt("", 62255))
        {
            if (param.Enabled)
            {
                var domainName = ((FieldParameter)param).Value;
                // The name is first checked against the store's naming rules, and the error
                // includes the store's explanation of what is wrong.
                if (!_domainManager.CurrentTable.IsValid(domainName))
                {
                    result.AddError(string.Format(Table2DomainMessages.InvalidDomainName(), _domainManager.CurrentTable.Validate(domainName)), ErrorSeverity.High);
                }
                else if (_domainManager.FindDomainByName(domainName) != null)
                {
                    // don't replace existing domains
                    result.AddError(string.Format(Table2DomainMessages.DomainExists(), _domainManager.GenerateUniqueName(domainName)), ErrorSeverity.High);
                }
            }
        }
        else if (parameterName == StringResourceDecoder.Decrypt("", 60234))
        {
            ValidateFieldParameter(result, (FieldSelector)param, (SourceItemList)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decrypt("", 63220)), validFieldTypes);
        }
        else if (parameterName == StringResourceDecoder.Decrypt("", 57830))
        {
            // Every field type is passed for this selector, so the check here is only that the
            // chosen field exists.
            ValidateFieldParameter(result, (FieldSelector)param, (SourceItemList)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decrypt("", 63220)), EnumHelper.GetValues<FieldType>().ToArray());
        }

        return Task.FromResult(result);
    }

    /// <summary>
    /// No error is added while the field or the data source is still unset, or while the source has
    /// no readable fields. The only errors are a missing field and a wrong field type.
    /// </summary>
    internal static void ValidateFieldParameter(IMessageLog result, FieldSelector param, SourceItemList inputDataSourceParameter, ICollection<FieldType> validFieldTypes)
    {
        if (param.IsEmpty2) return;
        if (inputDataSourceParameter.IsEmpty2) return;

        var dataSource = inputDataSourceParameter.FirstEntry;
        if (!(dataSource is IFieldSource ft)) return;

        var fields = ft.Fields;
        if (fields is null || fields.Length == 0)
            return;

        var fieldName = param.SelectedFieldName;
        // The lookup ignores case, so a selection of "NAME" still matches a field called "Name".
        var field = fields.FirstOrDefault(f => string.Equals(f.Name, fieldName, StringComparison.OrdinalIgnoreCase));
        if (field == null)
        {
            result.AddError(Table2DomainMessages.FieldNotFound(), ErrorSeverity.High);
            return;
        }

        if (!validFieldTypes.Contains(field.FieldType))
        {
            result.AddError(Table2DomainMessages.InvalidFieldType(), ErrorSeverity.High);
        }
    }

    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
        ResultDomain = null;

        var inputDataSourceParameter = (SourceItemList)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 63303));
        // A selection is used only when the source actually has one and the parameter also asks
        // for it. Either being false gives a full-table import.
        var useSelection = await inputDataSourceParameter.HasSelection.GetValueAsync();
        if (useSelection)
            useSelection = inputDataSourceParameter.UseSelection;

        var dataSource = inputDataSourceParameter.FirstEntry;
        var valueFieldParameter = (FieldSelector)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 60071));
        var valueField = valueFieldParameter.SelectedField;
        var descriptionFieldParameter = (FieldSelector)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 61466));
        var descriptionField = descriptionFieldParameter.SelectedField;
        var domainName = ((FieldParameter)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 60452))).Value;
        var domainDescription = ((FieldParameter)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 61171))).Value;
        var domainTypeParam = (EnumValueParameter<DomainType>)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 62176));
        var domainType = domainTypeParam.Value;

        // The store creates an empty domain of the requested type, and name, description and field
        // type are set before it is filled.
        var domain = _domainManager.CreateDomain(domainType, null);
        domain.Name = domainName;
        domain.Description = domainDescription;
        // The domain's field type comes from the chosen value field, converted to its domain
        // equivalent.
        domain.FieldType = valueField.FieldType.ToDomainFieldType();

        // Statistics recording and reading the source run on the ArcGIS queued worker thread. The
        // domain is returned only after this completes.
        await QueuedTask.Run(() =>
        {
            ParameterStatistics.SetInputDatastoreType(inputDataSourceParameter, StatisticsKeyResolver.GetKey(this));
            ParameterStatistics.SetEnumValue(domainTypeParam, StatisticsKeyResolver.GetKey(this), StatisticsPropertyType.ImportDomainType);

            // The match is on the runtime type of the created domain. A domain of any other type
            // passes through with only name, description and field type set.
            switch (domain)
            {
                case CodedValueDomain2 codedValueDomain:
                    // The description field is passed as selected and may be empty, since it is
                    // optional. Existing values are replaced rather than merged.
                    Table2CodedValuesTool.UpdateCodedValueDomain(codedValueDomain, dataSource.ToSource(), valueField, descriptionField, useSelection, DomainUpdateOption.Replace, trackCancel);

                    break;

                case RangeDomainImpl rangeDomain:
                    // A range import takes no description field.
                    Table2RangeValuesTool.UpdateRangeDomain(rangeDomain, dataSource.ToSource(), valueField, useSelection, trackCancel);

                    break;
            }
        });

        ResultDomain = domain;
    }
}
