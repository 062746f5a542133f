/*
 * Sets up the OutsideCenterLines tool's parameter pages. There are four of them: an input picked
 * from the map's data sources, an output dataset whose default path is generated from the tool
 * name, and two distance selectors for the minimum and maximum cut-off distances. Each page is
 * built around the parameter fetched by name from the tool's collection.
 */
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
            // Both distance pages use the same selector type and differ only in which cut-off
            // parameter they wrap.
            AddPages(new ParameterPageViewModel[]{
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(OutsideCenterLinesTool.ParameterNames.InputFeatures), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(OutsideCenterLinesTool.ParameterNames.OutputFeatures), OutsideCenterLinesTool.ToolNameToGenerateDefaultPath),
                new DistanceSelectorViewModel(tool.Parameters.GetValue<LinearUnitParameter>(OutsideCenterLinesTool.ParameterNames.CutOffDistanceMin)),
                new DistanceSelectorViewModel(tool.Parameters.GetValue<LinearUnitParameter>(OutsideCenterLinesTool.ParameterNames.CutOffDistanceMax))
            });
        }

        #endregion
    }
}
