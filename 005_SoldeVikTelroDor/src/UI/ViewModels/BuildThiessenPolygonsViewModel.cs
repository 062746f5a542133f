/*
 * Builds the Thiessen-polygon tool's pages and keeps two of them in fields: when the input
 * selection state changes it revalidates the extent and then refreshes the input page, and the
 * extent page's UseExtent flag goes to the tool on save and comes back on load.
 */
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
    /// <summary>
    /// Both fields are assigned inside the array passed to AddPages, so they hold the same
    /// instances that were added as pages.
    /// </summary>
    private readonly DataSourceSelectorViewModelEx _inputFeaturesPageVM;
    private readonly ExtentSelectorViewModel _extentPageVM;

    public BuildThiessenPolygonsViewModel(BuildThiessenPolygonsTool tool, IMapHolder mapSource)
      : base(tool, mapSource)
    {
      AddPages(new ParameterPageViewModel[]
      {
        _inputFeaturesPageVM = new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(BuildThiessenPolygonsTool.ParameterNames.InputFeatures), mapSource)
        {
          ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
        },
        new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(BuildThiessenPolygonsTool.ParameterNames.OutputFeatureClass), BuildThiessenPolygonsTool.ToolNameToGenerateDefaultPath),
        _extentPageVM = new ExtentSelectorViewModel(tool.Parameters.GetValue<EnvelopeParameter>(BuildThiessenPolygonsTool.ParameterNames.Extent), mapSource)
        {
          UseExtent = tool.UseExtent
        },
        InstanceHolder1099.CreateIdField(tool.Parameters.GetValue<FieldParameter>(BuildThiessenPolygonsTool.ParameterNames.IdFieldName), tool.IdField?.FieldName)
      });
    }

    /// <summary>
    /// Acts only on a HasSelection change of the input features; the extent validation is awaited,
    /// so OnDependentParameterChanged runs only after it completes, while the caller regains
    /// control at the await.
    /// </summary>
    protected override async void OnParameterPropertyChanged(IParameter parameter, string parameterPropertyName)
    {
      base.OnParameterPropertyChanged(parameter, parameterPropertyName);
      
      if (parameter.Name == BuildThiessenPolygonsTool.ParameterNames.InputFeatures && parameterPropertyName == nameof(SourceItemList.HasSelection))
      {
        // Parameters?[...] yields null when Parameters is null, and that null is what
        // ValidateParameter receives.
        await _tool.ValidateParameter(Parameters?[BuildThiessenPolygonsTool.ParameterNames.Extent], false, false);
        _inputFeaturesPageVM.OnDependentParameterChanged();
      }
    }

    protected override void SaveUIValues()
    {
      base.SaveUIValues();
      ((BuildThiessenPolygonsTool)_tool).UseExtent = _extentPageVM.UseExtent;
    }

    protected override void LoadUIValues()
    {
      base.LoadUIValues();
      _extentPageVM.UseExtent = ((BuildThiessenPolygonsTool)_tool).UseExtent;
    }
  }
}
