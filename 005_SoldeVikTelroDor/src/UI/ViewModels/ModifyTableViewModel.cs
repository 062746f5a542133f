using System.Windows;
using SoldeVik.Core.Data.Fields;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Common.Dialogs;
using System;
using System.Threading.Tasks;
using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.UI.ViewModels;

public class ModifyTableViewModel : ToolViewModel<ModifyTableTool>
{
    private readonly ModifyTableTool _modifyTableTool;
    private readonly SchemaDefinitionViewModel _schemaDefinition;

    public ModifyTableViewModel(ModifyTableTool tool, IMapHolder mapSource) : base(tool, mapSource)
    {
        _modifyTableTool = tool;

        var schema = new SchemaViewModel(mapSource, tool.SchemaDefinition, tool.InputWorkspace, tool.FeatureClass, tool.IgnorePropertiesKeys);
        _schemaDefinition = new SchemaDefinitionViewModel(schema);

        _schemaDefinition.SetViewStyle(tool.CompactDialog ? ViewStyle.Compact : ViewStyle.Normal);
        _schemaDefinition.ViewStyleChanged += SchemaDefinition_ViewStyleChanged;

        InitializeParameters(
            new DataSourceSelectorViewModelEx(tool.InputWorkspace, mapSource)
            {
                ChangedBy = StatisticsPropertyType.InputDataPathChangedBy,
            },
            new OutputFeatureClassViewModel(tool.FeatureClass, StringResourceDecoder.Decrypt("", 59754)),
            schema,
            new TablesToAlterViewModel(mapSource, tool.TablesToAlter, tool.AlterOtherTables, tool.SpatialReference),
            new ParametersGroupViewModel("AdvancedOptionsGroupName".Translate(),
                new BooleanViewModel(tool.AddFieldAliases) { ShowLabel = false },
                new BooleanViewModel(tool.CheckSchemaLocks) { ShowLabel = false },
                new BooleanViewModel(tool.UseCompactDialog) { ShowLabel = false })
        );
    }

    private void SchemaDefinition_ViewStyleChanged(object? sender, ViewStyle style)
    {
        _modifyTableTool.CompactDialog = style == ViewStyle.Compact;
    }

    protected override void OnParameterPropertyChanged(IParameter parameter, string parameterPropertyName)
    {
        base.OnParameterPropertyChanged(parameter, parameterPropertyName);

        if (parameter.Is(_modifyTableTool.FeatureClass) && parameterPropertyName == PropertyNames2.Parameter.ValueAsText)
        {
            _schemaDefinition.ReloadFields(_modifyTableTool.SpatialReference.Value);
        }
    }

    protected override Task<Tuple<bool, ConfirmationDialogSettings?>> NeedConfirmation(IToolDefinition tool, IParameterCollection parameters)
    {
        var settings = new ConfirmationDialogSettings
        {
            Owner = Application.Current.MainWindow,
            Header = "FieldsRecalculationWarning".Translate()
        };

        var shapeField = _schemaDefinition.Collection.FirstOrDefault(f => f.Model.Type.Value == FieldType.Geometry)?.Model;
        return Task.FromResult(
            Tuple.Create(shapeField != null && _modifyTableTool.FeatureClass.Count != 0, (ConfirmationDialogSettings?)settings)
        );
    }

    protected override void OnRunTool(ToolParametersEventArgs e)
    {
        _modifyTableTool.SchemaDefinition.Fields = _schemaDefinition.Collection.Select(x => x.Model).ToArray();
        base.OnRunTool(e);
    }

    protected override void Dispose(bool disposing)
    {
        if (IsDisposed)
            return;

        if (disposing)
            _schemaDefinition.ViewStyleChanged -= SchemaDefinition_ViewStyleChanged;
        base.Dispose(disposing);
    }
}
