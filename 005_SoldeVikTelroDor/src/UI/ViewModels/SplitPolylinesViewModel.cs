using ArcGIS.Desktop.Framework.Contracts;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.SplitPolylines;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public class SplitPolylinesViewModel : ToolViewModel<SplitPolylinesTool>
    {
        public SplitPolylinesViewModel(SplitPolylinesTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            Parameters = new ParameterPageViewModel[]
            {
                FeatureClassSelector(tool.inputFeatureClass, mapSource).SubscribeTo(StatisticsPropertyType.InputDataPathChangedBy),
                new StepSelectorViewModel(tool.step, Tool.Statistics),
                new SplitPolylinesOptionsViewModel(mapSource, tool.inputDistance, tool.inputCount, tool.inputMeasure, tool.inputVertices, tool.inputVertexMethod),
                new IdViewModel(tool.inputIdField, tool.IdField is null ? null : tool.IdField.Get_IdAction()),
          };
        }
    }
}
