using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Tools;

internal sealed class Table2DomainTool : ToolBase
{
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

    public DomainDefinition ResultDomain { get; private set; }

    public override bool AddToHistory => false;

    public Table2DomainTool()
    {
    }

    public Table2DomainTool(GeodatabaseDomainStore domainManager)
    {
        _domainManager = domainManager;
    }

    public override IParameterCollection ConstructParameters()
    {
        var datasetOptions = DatasetFilterFactory.Create();
        DatasetTypeAssigner.SetDatasetTypes(datasetOptions, XtDatasetType.FeatureClass | XtDatasetType.Table);
        var inputTableParameter = FeatureClassParameterFactory.Create(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 63008), datasetOptions, ParameterType.Required, false);

        var domainTypeParam = DomainTypeParameterFactory.Create(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 60874), ParameterType.Required, ParameterDirection.Input, null);
        EnumValueSetter.SetValue(domainTypeParam, DomainType.CodedValue);

        var valueFieldParam = FieldParameterFactory.Create(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 60121), ParameterType.Required, ParameterDirection.Input);
        ParameterFilterSetter.SetFieldTypes(valueFieldParam, FieldTypeSets.ForCodedValueDomain());
        ParameterValueSetter.AddHostParameter(valueFieldParam, inputTableParameter);
        ParameterValueSetter.AddHostParameter(valueFieldParam, domainTypeParam);
        ParameterCallbackRegistrar.Register(valueFieldParam, new Func<Task>(valueFieldParam.Validate));

        var descriptionFieldParam = FieldParameterFactory.Create(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 60577), ParameterType.Optional, ParameterDirection.Input);
        ParameterFilterSetter.SetFieldTypes(descriptionFieldParam, FieldTypeSetXtC.GetAll());
        ParameterValueSetter.AddHostParameter(descriptionFieldParam, inputTableParameter);
        ParameterValueSetter.AddHostParameter(descriptionFieldParam, domainTypeParam);
        ParameterCallbackRegistrar.Register(descriptionFieldParam, new Func<Task>(UpdateDescriptionFieldParameter));

        var domainNameParam = ParameterCreator.Create(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 59583), ParameterType.Required, ParameterDirection.Input);
        if (_domainManager != null)
            StaticHolder2842.SetValue(domainNameParam, SingletonHolder2326.GetUniqueName(_domainManager, null));

        var domainDescriptionParam = ParameterCreator.Create(StatisticsKeyResolver.GetKey(this), StringResourceDecoder.Decrypt("", 58637), ParameterType.Optional, ParameterDirection.Input);

        var result = ParameterBuilderFactory.CreateCollection();
        ParameterListBuilder.Add(result, inputTableParameter);
        ParameterListBuilder.Add(result, domainTypeParam);
        ParameterListBuilder.Add(result, valueFieldParam);
        ParameterListBuilder.Add(result, descriptionFieldParam);
        ParameterListBuilder.Add(result, domainNameParam);
        ParameterListBuilder.Add(result, domainDescriptionParam);

        return result;
    }

    private Task UpdateDescriptionFieldParameter()
    {
        var domainTypeParam = (EnumValueParameter<DomainType>)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decrypt("", 62013));
        ParameterResetter.SetEnabled((FieldSelector)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decrypt("", 63442)), domainTypeParam.Value == DomainType.CodedValue);

        return Task.CompletedTask;
    }


    protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param)
    {
        var domainType = ((EnumValueParameter<DomainType>)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decrypt("", 59971))).Value;
        var validFieldTypes = domainType != DomainType.Range ? FieldTypeSets.ForCodedValueDomain() : FieldTypeSets.ForRangeDomain();

        var parameterName = InstanceHolder1339.GetName(param);
        if (parameterName == StringResourceDecoder.Decrypt("", 63220))
        {
            if (!ParameterEnabledChecker.IsDisabled(param) && InstanceHolder4628.GetDataSource((SourceItemList)param) is IFieldSource ft)
            {
                var fields = InstanceHolder04910.GetFields(ft);
                if (fields is null || fields.Length == 0)
                    StaticHolder057.AddMessage(result, Table2DomainMessages.NoSuitableField(), ErrorSeverity.High);
                else if (!fields.Any(f => validFieldTypes.Contains(InstanceHolder0629.GetFieldType(f))))
                    StaticHolder057.AddMessage(result, Table2DomainMessages.NoSuitableField(), ErrorSeverity.High);
            }
        }
        else if (parameterName == StringResourceDecoder.Decrypt("", 62255))
        {
            if (!ParameterEnabledChecker.IsDisabled(param))
            {
                var domainName = InstanceHolder0709.GetValue((FieldParameter)param);
                if (!SingletonHolder3865.IsValidName(SingletonHolder1836.GetWorkspace(_domainManager), domainName))
                {
                    StaticHolder057.AddMessage(result, SingletonHolder3315.Format(Table2DomainMessages.InvalidDomainName(), SingletonHolder3885.GetValidName(SingletonHolder1836.GetWorkspace(_domainManager), domainName)), ErrorSeverity.High);
                }
                else if (DomainFinder.Find(_domainManager, domainName) != null)
                {
                    // don't replace existing domains
                    StaticHolder057.AddMessage(result, SingletonHolder3315.Format(Table2DomainMessages.DomainExists(), SingletonHolder2326.GetUniqueName(_domainManager, domainName)), ErrorSeverity.High);
                }
            }
        }
        else if (parameterName == StringResourceDecoder.Decrypt("", 60234))
        {
            ValidateFieldParameter(result, (FieldSelector)param, (SourceItemList)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decrypt("", 63220)), validFieldTypes);
        }
        else if (parameterName == StringResourceDecoder.Decrypt("", 57830))
        {
            ValidateFieldParameter(result, (FieldSelector)param, (SourceItemList)InstanceHolder1359.Find(ToolContextResolver.GetParameters(this), StringResourceDecoder.Decrypt("", 63220)), FieldTypeSetXtC.GetAll().ToArray());
        }

        return Task.FromResult(result);
    }

    internal static void ValidateFieldParameter(IMessageLog result, FieldSelector param, SourceItemList inputDataSourceParameter, ICollection<FieldType> validFieldTypes)
    {
        if (DataSourceEmptyChecker.IsEmpty(param)) return;
        if (DataSourceEmptyChecker.IsEmpty(inputDataSourceParameter)) return;

        var dataSource = InstanceHolder4628.GetDataSource(inputDataSourceParameter);
        if (!(dataSource is IFieldSource ft)) return;

        var fields = InstanceHolder04910.GetFields(ft);
        if (fields is null || fields.Length == 0)
            return;

        InstanceHolder05710.GetField(param);
        var fieldName = FieldNameReader2.GetFieldName(param);
        var field = fields.FirstOrDefault(f => string.Equals(InstanceHolder0599.GetName(f), fieldName, StringComparison.OrdinalIgnoreCase));
        if (field == null)
        {
            StaticHolder057.AddMessage(result, Table2DomainMessages.FieldNotFound(), ErrorSeverity.High);
            return;
        }

        if (!validFieldTypes.Contains(InstanceHolder0629.GetFieldType(field)))
        {
            StaticHolder057.AddMessage(result, Table2DomainMessages.InvalidFieldType(), ErrorSeverity.High);
        }
    }

    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
        ResultDomain = null;

        var inputDataSourceParameter = (SourceItemList)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 63303));
        var useSelection = DataSourceChecker.HasSelection(inputDataSourceParameter);
        if (useSelection)
            useSelection = await DataSourceNameReader.ConfirmUseSelectionAsync(inputDataSourceParameter);

        var dataSource = InstanceHolder4628.GetDataSource(inputDataSourceParameter);
        var valueFieldParameter = (FieldSelector)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 60071));
        var valueField = InstanceHolder05710.GetField(valueFieldParameter);
        var descriptionFieldParameter = (FieldSelector)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 61466));
        var descriptionField = InstanceHolder05710.GetField(descriptionFieldParameter);
        var domainName = InstanceHolder0709.GetValue((FieldParameter)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 60452)));
        var domainDescription = InstanceHolder0709.GetValue((FieldParameter)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 61171)));
        var domainTypeParam = (EnumValueParameter<DomainType>)InstanceHolder1359.Find(parameters, StringResourceDecoder.Decrypt("", 62176));
        var domainType = domainTypeParam.Value;

        var domain = SingletonHolder1646.CreateDomain(_domainManager, domainType, null);
        SingletonHolder2336.SetName(domain, domainName);
        SingletonHolder2926.SetDescription(domain, domainDescription);
        SingletonHolder1676.SetFieldType(domain, FieldTypeConverter.ToDomainFieldType(InstanceHolder0629.GetFieldType(valueField)));

        await SingletonHolder3035.Run(() =>
        {
            DataSourceParameterSetter.RecordStatistics(inputDataSourceParameter, StatisticsKeyResolver.GetKey(this));
            ParameterStatistics.SetEnumValue(domainTypeParam, StatisticsKeyResolver.GetKey(this), StatisticsPropertyType.ImportDomainType);

            switch (domain)
            {
                case CodedValueDomain2 codedValueDomain:
                    CodedValueDomainImporter.Import(codedValueDomain, DataSourceTableReader.GetTable(dataSource), valueField, descriptionField, useSelection, DomainUpdateOption.Replace, trackCancel);

                    break;

                case RangeDomainImpl rangeDomain:
                    RangeDomainImporter.Import(rangeDomain, DataSourceTableReader.GetTable(dataSource), valueField, useSelection, trackCancel);

                    break;
            }
        }, TaskCreationOptions.None);

        ResultDomain = domain;
    }
}
