using ArcGIS.Desktop.Framework;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Internal;
using static SoldeVik.TelroDor.Tools.AddXYZ.AddXYZTool;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.AddXYZ;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public class AddXYZViewModel : ToolViewModel<AddXYZTool>
  {
    public AddXYZViewModel(AddXYZTool tool, IMapHolder mapSource)
      : base(tool, mapSource)
    {
      ParameterPages = new ParameterPageViewModel[]
      {
        new DataSourceSelectorViewModelEx(tool.XYZInputFile, mapSource)
        {
          ParameterChangedBy = StatisticsPropertyType.InputDataPathChangedBy
        },
        new CoordinateParameterPageViewModel(tool.CoordinateParameter, false),
        new AddXYZCoordinateOptionsViewModel(mapSource, tool.InputPointLocation, tool.OutputSpatialReference, tool.XyConvertOption)
      };
    }
  }
}
