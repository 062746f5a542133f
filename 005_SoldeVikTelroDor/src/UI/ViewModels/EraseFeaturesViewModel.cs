/*
 * Sets up the erase-features dialog with four pages in order: input features, output feature
 * class, erase features and erase tolerance. Both feature selectors get the map source and no
 * preselected item. They tag their changes with different statistics properties, input and
 * overlay, so the two choices stay apart.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.EraseFeatures;
using StatisticsPropertyType = SoldeVik.TelroDor.Tools.Statistics.StatisticsPropertyType;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class EraseFeaturesViewModel : ToolViewModel<EraseFeaturesTool>
    {
        public EraseFeaturesViewModel(EraseFeaturesTool tool, IMapHolder mapSource) : base(tool, mapSource)
        {
            
            AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters["in_features"], mapSource, null)
                {
                    ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy
                },
                new DataSourceSelectorViewModel((IDatasetSource)tool.Parameters["out_feature_class"], SingletonHolder1505.GetOutputFilter(tool)),
                new DataSourceSelectorViewModelEx((IDataSourceCollection2)tool.Parameters["erase_features"], mapSource, null)
                {
                    ChangedByStatisticsProperty = StatisticsPropertyType.OverlayDataPathChangedBy
                },
                new DistanceSelectorViewModel(tool.Parameters["erase_tolerance_units"])
                {
                    Minimum = 0
                }
            });
        }
    }
}
