/*
 * Builds the parameter pages for SymbolRotationTool: input features, baseline features, a buffer
 * distance, the angle field name, the rotation style and an angle correction. They pass to
 * AddPages in that order.
 */
using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.SymbolRotation;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class SymbolRotationViewModel : ToolViewModel<SymbolRotationTool>
    {
        public SymbolRotationViewModel(SymbolRotationTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            // The two data source pages share one view model type but report through different
            // statistics properties, InputDataPathChangedBy and BaselineDataPathChangedBy. Both
            // Buffer, a LinearUnitParameter, and AngleCorrection, a DoubleValueParameter, go
            // through DistanceSelectorViewModel.
            AddPages(
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<SourceItemList>(SymbolRotationTool.ParameterNames.InputFeatures), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<SourceItemList>(SymbolRotationTool.ParameterNames.BaselineFeatures), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.BaselineDataPathChangedBy },
                new DistanceSelectorViewModel(tool.Parameters.GetValue<LinearUnitParameter>(SymbolRotationTool.ParameterNames.Buffer)),
                new StringViewModel(tool.Parameters.GetValue<FieldParameter>(SymbolRotationTool.ParameterNames.AngleField)),
                new EnumSelectorViewModel<RotationStyle>(tool.Parameters.GetValue<EnumValueParameter<RotationStyle>>(SymbolRotationTool.ParameterNames.RotationStyle)),
                new DistanceSelectorViewModel(tool.Parameters.GetValue<DoubleValueParameter>(SymbolRotationTool.ParameterNames.AngleCorrection)));
        }
    }
}
