using System.Collections.ObjectModel;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.Tools.ConcaveHull;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.Tools.ConcaveHull;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ConcaveHullViewModel : ToolViewModel<ConcaveHullTool>
    {
        public ConcaveHullViewModel(ConcaveHullTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            Pages = new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Input_Points, mapSource) { DataSourcePropChangedStatistics = StatisticsPropertyType.InputDataPathChangedBy },
                new SpatialReferenceSelectorViewModel(tool.OutputSpatialReference, tool.ToString()),
                new FieldsSelectorViewModel(tool.GroupByFields, false) { FieldsPropChangedStatistics = StatisticsPropertyType.GroupByFieldsChangedBy },
                new ConcaveHullLodViewModel(tool.ConcaveHull_Lod){ AllowEmptyValue = false },
                new EnumAsBooleanViewModel<HolesPolicy>(tool.HolesPolicy, HolesPolicy.ALLOW_HOLES, HolesPolicy.PREVENT_HOLES) { ExcludedOptions = new ObservableCollection<HolesPolicy> { HolesPolicy.REMOVE_HOLES } }
            };
        }
    }
}
