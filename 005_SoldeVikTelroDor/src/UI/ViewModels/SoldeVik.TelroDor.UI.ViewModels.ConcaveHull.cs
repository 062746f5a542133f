/*
 * Builds the concave hull tool's parameter pages in one constructor: input and output feature
 * selectors, group-by fields, level of detail and a holes option. Each page wraps a parameter
 * taken from the tool by its ParameterNames key, so edits made in a page go to the tool's
 * parameter collection.
 */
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
            AddPages(new ParameterPageViewModel[]
            {
                new DataSourceSelectorViewModelEx(tool.Parameters.GetValue<IDataSourceCollection2>(ConcaveHullTool.ParameterNames.InputFeatures), mapSource) { ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy },
                new DataSourceSelectorViewModel(tool.Parameters.GetValue<IDatasetSource>(ConcaveHullTool.ParameterNames.OutputFeatures), tool.Name),
                new FieldsSelectorViewModel(tool.Parameters.GetValue<ISelectedFieldsParameter>(ConcaveHullTool.ParameterNames.GroupByFields), false) { ChangedByStatisticsProperty = StatisticsPropertyType.GroupByFieldsChangedBy },
                new ConcaveHullLodViewModel((IRangeParameter)tool.Parameters[ConcaveHullTool.ParameterNames.LevelOfDetail]) { LodVM = { AllowEmpty = false } },
                new EnumAsBooleanViewModel<HolesPolicy>(tool.Parameters.GetValue<EnumValueParameter<HolesPolicy>>(ConcaveHullTool.ParameterNames.AllowHoles), HolesPolicy.ALLOW_HOLES, HolesPolicy.PREVENT_HOLES)
            });
        }
    }
}
