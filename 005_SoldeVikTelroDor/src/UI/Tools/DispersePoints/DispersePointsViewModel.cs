/*
 * Assembles the wizard for DispersePointsTool. Each page's parameter is fetched from the tool's
 * parameter collection by a resource-derived key and wrapped in a matching page view model. The
 * pages are then handed to the base class in one call. The array index sets the page order: input
 * data, a second dataset selector, dispersal options, the parameter set and the output dataset.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.Tools.DispersePoints;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.Tools.DispersePoints
{
    public class DispersePointsViewModel : ToolViewModel<DispersePointsTool>
    {
        public DispersePointsViewModel(DispersePointsTool tool, IMapHolder mapSource)
            : base(tool, mapSource)
        {
            // The five slots are each filled below; their order is the order in which the pages
            // appear.
            var pages = new ParameterPageViewModel[5];

            var inputPage = new DataSourceSelectorViewModelEx(
                tool.Parameters.GetValue<IDataSourceCollection2>(StringResourceDecoder.Decrypt("", 59394)), mapSource, null);
            // Tags input-path changes with a statistics property type, as the output page does for
            // its path.
            inputPage.ChangedByStatisticsProperty = StatisticsPropertyType.InputDataPathChangedBy;
            pages[0] = inputPage;

            pages[1] = new DataSourceSelectorViewModel(
                tool.Parameters.GetValue<IDatasetSource>(StringResourceDecoder.Decrypt("", 57555)), tool.Name);

            // The options page receives the tolerance, radius, method and pattern parameters in
            // the order its constructor expects.
            pages[2] = new DisperseOptionsViewModel(
                tool.Parameters.GetValue<LinearUnitParameter>(StringResourceDecoder.Decrypt("", 61299)),
                tool.Parameters.GetValue<LinearUnitParameter>(StringResourceDecoder.Decrypt("", 60466)),
                tool.Parameters.GetValue<EnumValueParameter<DispersePointsMethod>>(StringResourceDecoder.Decrypt("", 59280)),
                tool.Parameters.GetValue<EnumValueParameter<DispersePointsPattern>>(StringResourceDecoder.Decrypt("", 58573)));

            pages[3] = new ParametersSelectorViewModel<DispersePointsParameter>(
                tool.Parameters.GetValue<IParameterSet<DispersePointsParameter>>(StringResourceDecoder.Decrypt("", 61887)), false);

            var outputPage = new DataSourceSelectorViewModel(
                tool.Parameters.GetValue<IDatasetSource>(StringResourceDecoder.Decrypt("", 63489)), StringResourceDecoder.Decrypt("", 59502));
            outputPage.OutputDataPathChangedBy = StatisticsPropertyType.OutputLinesDataPathChangedBy;
            pages[4] = outputPage;

            // Pages are added only after all five are built, so AddPages receives a fully
            // populated array.
            AddPages(pages);
        }
    }
}
