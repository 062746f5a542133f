/*
 * Assembles the page sequence for the GPX import tool: the constructor appends five pages to the
 * inherited PageViewModels collection in a fixed order and then selects the first one. Each page
 * takes its parameters from tool.Parameters by ToolParameterNames key. The input data parameter
 * feeds three pages: the input source selector, the geometry type page and the attribute type
 * page. The output data parameter goes to a general data source selector, and the spatial
 * reference and time zone parameters go to the final options page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SoldeVik.TelroDor.Objects;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public sealed class ImportFromGPXViewModel : ToolViewModel
  {
    public ImportFromGPXViewModel(ITool tool, IMapSource mapSource) : base(tool, mapSource)
    {
      ObservableCollection<ParameterPageViewModel> pageViewModels = base.PageViewModels;
      // The input page registers InputDataPathChangedBy, so changes to the input path are
      // attributed in the statistics.
      GPXDataSourceSelectorPageViewModel pageViewModel = new
        GPXDataSourceSelectorPageViewModel(mapSource, tool.Parameters[ToolParameterNames.InputData], false);
      pageViewModel.AddStatisticsParameter(StatisticsPropertyType.InputDataPathChangedBy);
      pageViewModels.Add(pageViewModel);
      ObservableCollection<ParameterPageViewModel> pageViewModels1 = base.PageViewModels;
      // The output page registers OutputDataPathChangedBy and is given the tool's
      // ProPackageReferences before it is added.
      DataSourceSelectorPageViewModel selectorPageViewModel = new
        DataSourceSelectorPageViewModel(mapSource, tool.Parameters[ToolParameterNames.OutputData], false);
      selectorPageViewModel.AddStatisticsParameter(StatisticsPropertyType.OutputDataPathChangedBy);
      selectorPageViewModel.ProPackageReferences = tool.ProPackageReferences;
      pageViewModels1.Add(selectorPageViewModel);
      // These casts require that the parameters stored under these keys have exactly these types;
      // otherwise an InvalidCastException is thrown while the pages are being built.
      base.PageViewModels.Add(new GPXGeometryTypePageViewModel(
        (FileParameter)tool.Parameters[ToolParameterNames.InputData],
        (ParametersParameter<GPXGeometryTypes>)tool.Parameters[ToolParameterNames.GPXGeometryTypes]));
      base.PageViewModels.Add(new GPXAttributeTypePageViewModel(
        (FileParameter)tool.Parameters[ToolParameterNames.InputData],
        (ParametersParameter<GPXAttributeTypes>)tool.Parameters[ToolParameterNames.GPXAttributeTypes],
        (BooleanValueParameter)tool.Parameters[ToolParameterNames.LongFieldNames]));
      base.PageViewModels.Add(new GPXImportOptionsPageViewModel(mapSource,
        (CoordinateSystemParameter)tool.Parameters[ToolParameterNames.SpatialReference],
        (CollectionParameter)tool.Parameters[ToolParameterNames.TimeZone]));
      // FirstOrDefault would pass null only for an empty collection, which cannot occur after the
      // Add calls above.
      base.SetSelectedPageViewModel(base.PageViewModels.FirstOrDefault());
    }
  }
}
