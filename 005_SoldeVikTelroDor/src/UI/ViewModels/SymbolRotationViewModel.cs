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
            Parameters = new ParameterPageViewModel[]
            {
                FeatureClassSelector(tool.inputFeatureClass, mapSource).SubscribeTo(StatisticsPropertyType.InputDataPathChangedBy),
                FeatureClassSelector(tool.baselineFeatureClass, mapSource).SubscribeTo(StatisticsPropertyType.BaselineDataPathChangedBy),
                new DistanceSelectorViewModel(tool.searchRadius).WithRequired(false),
                new StringViewModel(tool.angleField).WithRequired(true),
                new ParameterClassViewModel(string.Empty, new ParameterPageViewModel[]
                {
                    new EnumSelectorViewModel<RotationStyle>(tool.outputRotationStyle).WithRequired(false),
                    new DistanceSelectorViewModel(tool.interAngleTolerance).WithRequired(false).WithExpanded(false),
                }),
            };
        }
    }
}
