using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.Tools.OutsideCenterLines;
using SoldeVik.TelroDor.Enums;
using ArcGIS.Core.Geometry;
using ArcGIS.Core.Data;


namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class OutsideCenterLinesViewModel : ToolViewModel<OutsideCenterLinesTool>
    {
        #region Constructor

        public OutsideCenterLinesViewModel(OutsideCenterLinesTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            PageViewModels.AddRange(new ParameterPageViewModel[]{
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(nameof(OutsideCenterLinesParameter.DATASET_PATH)), mapSource) { ShowStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new ParameterPageViewModel(tool.Parameters.GetValue<IDatasetSource>(nameof(OutsideCenterLinesParameter.OUT_CENTERLINES))),
                new WidthRangeSelectorViewModel(tool.Parameters.GetValue<LinearUnitParameter>(nameof(OutsideCenterLinesParameter.MAXIMUM_WIDTH)), tool.Parameters.GetValue<LinearUnitParameter>(nameof(OutsideCenterLinesParameter.MINIMUM_WIDTH)))
            });
        }

        #endregion
    }
}
