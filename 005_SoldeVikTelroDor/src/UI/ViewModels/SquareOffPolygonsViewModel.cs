using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.SquareOffPolygons;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class SquareOffPolygonsViewModel : ToolViewModel<SquareOffPolygonsTool>
    {
        public SquareOffPolygonsViewModel(SquareOffPolygonsTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            Parameters = new ParameterPageViewModel[]
            {
                FeatureClassSelector(tool.inputFeatures, mapSource).SubscribeTo(StatisticsPropertyType.InputDataPathChangedBy),
                new StepSelectorViewModel(tool.step, Tool.Statistics),
                new OutputCSSourceSelectionViewModel(tool.outputCSSource, tool.outputSR, mapSource),
                new DistanceSelectorViewModel(tool.cornerTolerance).WithParamPropertyChanged(ViewModelFactories.GetSetValueAction()),
                new IdViewModel(tool.inputIdField, tool.IdField.Get_IdAction()),
            };
        }
    }
}
