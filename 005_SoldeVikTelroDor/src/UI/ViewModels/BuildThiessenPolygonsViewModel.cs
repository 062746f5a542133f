using System;
using System.Linq;
using ArcGIS.Desktop.Framework;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.ArcGISPro;
using SoldeVik.TelroDor.Internal;
using static SoldeVik.TelroDor.Tools.BuildThiessenPolygons.BuildThiessenPolygonsTool;
using SoldeVik.TelroDor.Tools.BuildThiessenPolygons;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public class BuildThiessenPolygonsViewModel : ToolViewModel<BuildThiessenPolygonsTool>
  {
    private readonly DataSourceSelectorViewModelEx _inputFeaturesPageVM;
    private readonly ExtentSelectorViewModel _extentPageVM;

    public BuildThiessenPolygonsViewModel(BuildThiessenPolygonsTool tool, IMapHolder mapSource)
      : base(tool, mapSource)
    {
      ParameterPages = new ParameterPageViewModel[]
      {
        _inputFeaturesPageVM = new DataSourceSelectorViewModelEx(tool.Data, mapSource)
        {
          ParameterChangedBy = StatisticsPropertyType.InputDataPathChangedBy
        },
        new FeatureSelectorViewModel(tool.Data, "Source Features"),
        _extentPageVM = new ExtentSelectorViewModel(tool.BoundingPolygonFeatures, mapSource)
        {
          ExtentMode = tool.BoundingPolygonExtentMode
        },
        new FieldSelectorViewModelEx(tool.IdField, tool.DefaultIdField.Name)
      };
    }

    protected override async void OnParameterPropertyChanged(IParameter parameter, string parameterPropertyName)
    {
      base.OnParameterPropertyChanged(parameter, parameterPropertyName);
      
      if (parameter.Name == _tool.Data.Name && parameterPropertyName == nameof(_tool.Data.Count))
      {
        await _tool.ValidateAsync(Parameters?[_tool.BoundingPolygonFeatures.Name], false, false);
        _inputFeaturesPageVM.InitParameters();
      }
    }

    protected override void SaveUIValues()
    {
      base.SaveUIValues();
      _tool.BoundingPolygonExtentMode = _extentPageVM.ExtentMode;
    }

    protected override void LoadUIValues()
    {
      base.LoadUIValues();
      _extentPageVM.ExtentMode = _tool.BoundingPolygonExtentMode;
    }
  }
}
