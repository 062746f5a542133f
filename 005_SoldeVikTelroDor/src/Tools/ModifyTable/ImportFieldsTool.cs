/*
 * Defines a tool that takes a required feature class or table and a required list of fields hosted
 * by it. Execute turns the selected fields into descriptors and stores them in Fields. If the list
 * includes a geometry field, it reads that field's geometry definition from the first dataset
 * entry, so the descriptor carries the source's geometry definition. Validation passes every
 * result through unchanged.
 */
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.DataConverters;
using SoldeVik.TelroDor.Utilities;
using System;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Tools.ModifyTable;

public sealed class ImportFieldsTool : ToolBase
{
    public static class ParameterNames
    {
        public const string InputDataset = "in_dataset";
        public const string Fields = "fields";
    }

    /// <summary>
    /// Both properties look up parameters by the names used in ConstructParameters and cast them,
    /// so a changed key or parameter type makes them fail.
    /// </summary>
    public SourceItemList InputDatasetParameter => (SourceItemList) Parameters[ParameterNames.InputDataset];
    public FieldListParameter FieldsParameter => (FieldListParameter)Parameters[ParameterNames.Fields];
    public FieldDescriptorEx[] Fields { get; private set; }

    /// <summary>
    /// Runs of this tool are kept out of history.
    /// </summary>
    public override bool AddToHistory => false;

    public override IParameterCollection ConstructParameters()
    {
        FieldListParameter fieldsParameter = default;
        var connection = Name;

        var workspaceOptions = new DatasetOptions();
        workspaceOptions.DatasetType = XtDatasetType.FeatureClass | XtDatasetType.Table;
        var inputDatsetParamater = new SourceItemList(connection, ParameterNames.InputDataset, workspaceOptions, ParameterType.Required, false);
        fieldsParameter = new FieldListParameter(connection, ParameterNames.Fields, ParameterType.Required);
        fieldsParameter.AddHostParameter(inputDatsetParamater);
        
        var arguments = new NamedItemCollection() {
            inputDatsetParamater,
            fieldsParameter
        };
        return arguments;
    }

    protected override Task<IMessageLog> ValidateParameterInternal(IMessageLog result, IParameter param) {
        return Task.FromResult(result);
    }

    public async override Task Execute(IParameterCollection parameters, ICancelTracker trackCancel = default, OptionSet options = default, IToolMessages messages = default) {
        // The parameters argument is not read; the values come from the tool's own parameter
        // properties.
        var fields = FieldsParameter.SelectedFields.ToFieldDescriptors().ToArray();
        // Only the first geometry field gets a GeometryDef, and it is always taken from the first
        // dataset entry.
        var geometryField = fields.FirstOrDefault(x => x.Type == FieldType.Geometry);
        if (geometryField != null) {
            var geometryDescriptor = await InputDatasetParameter.FirstEntry.GetGeometryDefAsync();
            geometryField.GeometryDef = geometryDescriptor;
        }

        // Assigned only after the await, so Fields is never seen with a geometry descriptor still
        // waiting for its definition.
        Fields = fields;
    }
}
