/*
 * Drives the modify-table tool window, where a dataset's field schema and output settings are
 * edited before running. A schema view model built from the schema, input and output parameters
 * supplies the schema definition that the class keeps. That definition's view style is synced both
 * ways with the tool's compact-reorder setting. Spatial reference changes are pushed into the
 * definition, fields are copied back into the schema parameter just before a run, and the event
 * subscription is removed on dispose.
 */
using System.Windows;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using System;
using System.Threading.Tasks;
using System.Linq;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class ModifyTableViewModel : ToolViewModel<ModifyTableTool>
{
    private readonly ModifyTableTool _modifyTableTool;
    private readonly SchemaDefinitionViewModel _schemaDefinition;

    public ModifyTableViewModel(ModifyTableTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        _modifyTableTool = tool;

        var schema = new SchemaViewModel(mapSource, tool.SchemaParameter, tool.InputDatasetParameter, tool.OutputDatasetParameter, tool.Name);
        _schemaDefinition = schema.SchemaDefinition;

        // The initial style comes from the tool, and the handler below writes each change back, so
        // the tool's flag matches the current style after every change.
        _schemaDefinition.ViewStyle = tool.UseCompactReorderWindow ? ViewStyle.Compact : ViewStyle.Detailed;
        _schemaDefinition.ViewStyleChanged += SchemaDefinition_ViewStyleChanged;

        AddPages(
            new DataSourceSelectorViewModelEx(tool.InputDatasetParameter, mapSource)
            {
                ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy,
            },
            new DataSourceSelectorViewModel(tool.OutputDatasetParameter, ModifyTableTool.ToolNameToGenerateDefaultPath),
            schema,
            new SpatialReferenceSelectorViewModel(tool.OutputDatasetSpatialReferenceParameter, mapSource),
            new StringViewModel(tool.OutputDatasetAliasParameter),
            new BooleanViewModel(tool.CopyDomainsParameter),
            new BooleanViewModel(tool.CopySubtypesParameter),
            new BooleanViewModel(tool.CopyAttachmentsParameter)
        );
    }

    private void SchemaDefinition_ViewStyleChanged(object? sender, ViewStyle style)
    {
        _modifyTableTool.UseCompactReorderWindow = style == ViewStyle.Compact;
    }

    protected override void OnParameterPropertyChanged(IParameter parameter, string parameterPropertyName)
    {
        base.OnParameterPropertyChanged(parameter, parameterPropertyName);

        // Only a change to the SpatialReference property of the output spatial reference parameter
        // is forwarded; other parameters and properties stop at the base handler.
        if (parameter == _modifyTableTool.OutputDatasetSpatialReferenceParameter && parameterPropertyName == nameof(SpatialReferenceParameter.SpatialReference))
        {
            _schemaDefinition.UpdateSpatialReference(_modifyTableTool.OutputDatasetSpatialReferenceParameter.SpatialReference);
        }
    }

    protected override Task<Tuple<bool, ConfirmationDialogSettings?>> NeedConfirmation(IToolDefinition tool, IParameterCollection parameters)
    {
        var settings = new ConfirmationDialogSettings
        {
            Question = SoldeVik.TelroDor.UI.Resources.ResourceManager.GetString("FieldsRecalculationWarning")
        };

        // Confirmation is requested only when the schema holds a Geometry field and an output
        // dataset is set; for example, no geometry field yields false whatever the output. The
        // warning settings are built either way and returned alongside the flag.
        var shapeField = _schemaDefinition.FieldsCollection.FirstOrDefault(f => f.Model.Type == FieldType.Geometry)?.Model;
        return Task.FromResult(
            Tuple.Create(shapeField != null && !_modifyTableTool.OutputDatasetParameter.IsEmpty2, (ConfirmationDialogSettings?)settings)
        );
    }

    protected override void OnRunTool(ToolParametersEventArgs e)
    {
        // Snapshots the field models, in the collection's current order, into the schema parameter
        // before the base run, so the tool uses the edits made on the schema page.
        _modifyTableTool.SchemaParameter.Fields = _schemaDefinition.FieldsCollection.Select(x => x.Model).ToArray();
        base.OnRunTool(e);
    }

    protected override void Dispose(bool disposing)
    {
        // The guard keeps a second Dispose from unsubscribing again or re-entering the base.
        if (IsDisposed)
            return;

        if (disposing)
            _schemaDefinition.ViewStyleChanged -= SchemaDefinition_ViewStyleChanged;
        base.Dispose(disposing);
    }
}
