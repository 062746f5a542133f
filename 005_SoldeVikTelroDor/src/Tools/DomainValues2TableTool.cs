// Written from its callers (ToolRegistry's typeof, the domain manager window's "to table" command and ExportDomainToTableViewModel,
// which reads its output location, its CODE/DESCRIPTION field choice and its table name): the domain's values go to a new table
// through the host's Domain To Table tool, as Table2DomainTool's neighbours hand their work to the host's geoprocessing.
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core.Geoprocessing;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools;

internal sealed class DomainValues2TableTool : ToolBase
{
    private readonly DomainDefinition _domain;

    public static class ParameterNames
    {
        public const string OutputLocation = "out_location";
        public const string Fields = "fields";
        public const string TableName = "out_table";
    }

    public override bool AddToHistory => false;

    public DomainValues2TableTool()
    {
    }

    public DomainValues2TableTool(DomainDefinition domain)
    {
        _domain = domain;
    }

    public override IParameterCollection ConstructParameters()
    {
        var locationParameter = new DatasetOutputParameter(ParameterNames.OutputLocation, ParameterNames.OutputLocation, null);
        var fieldsParameter = new EnumChoiceParameter<DomainValueParameter>(Name, ParameterNames.Fields, ParameterType.Required,
            new Dictionary<DomainValueParameter, ParameterDescription>
            {
                [DomainValueParameter.CODE] = new ParameterDescription { DefaultFieldName = "Code" },
                [DomainValueParameter.DESCRIPTION] = new ParameterDescription { DefaultFieldName = "Description" },
            },
            new[] { DomainValueParameter.CODE, DomainValueParameter.DESCRIPTION });
        var tableNameParameter = new FieldParameter(ParameterNames.TableName, ParameterNames.TableName) { Value = _domain?.Name };

        return new NamedItemCollection { locationParameter, fieldsParameter, tableNameParameter };
    }

    protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param) => Task.FromResult(result);

    public override async Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = null, OptionSet options = null, IToolMessages messages = null)
    {
        var location = (DatasetOutputParameter)parameters[ParameterNames.OutputLocation];
        var fields = ((EnumChoiceParameter<DomainValueParameter>)parameters[ParameterNames.Fields]).DisplayNames;
        var tableName = ((FieldParameter)parameters[ParameterNames.TableName]).Value;
        fields.TryGetValue(DomainValueParameter.CODE, out var codeField);
        fields.TryGetValue(DomainValueParameter.DESCRIPTION, out var descriptionField);

        var values = ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.MakeValueArray(location.ResolvedPath, _domain.Name, Path.Combine(location.ResolvedPath, tableName), codeField, descriptionField);
        var result = await ArcGIS.Desktop.Core.Geoprocessing.Geoprocessing.ExecuteToolAsync("management.DomainToTable", values, null, (trackCancel as ICancellationSource)?.Token, null, GPExecuteToolFlags.None);
        FieldResultHandler.ThrowIfFailed(result, "management.DomainToTable");
    }
}
