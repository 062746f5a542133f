/*
 * Builds the parameter pages for PolygonsToPolylinesTool. The constructor reads the tool's
 * parameter set once and wraps four of its entries in page view models: input source, output
 * dataset, split method and field. It then passes the pages and this view model to
 * InstanceHolder1019.SetPages. Each entry is fetched with a key that StringResourceDecoder.Decrypt
 * derives from a number, so changing a number rebinds a page to a different parameter. mapSource
 * goes both to the base class and to the input selector.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.PolygonsToPolylines;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class Polygons2PolylinesViewModel : ToolViewModel<PolygonsToPolylinesTool>
{
    public Polygons2PolylinesViewModel(PolygonsToPolylinesTool tool, IMapHolder mapSource)
        : base(tool, mapSource)
    {
        // Fetched once; every page below is built from an entry of this same object.
        var parameters = InstanceHolder0969.GetParameters(tool);

        DataSourceSelectorViewModelEx inputPage = InstanceHolder0979.CreateDataSourceSelector(
            ProviderExtensions.GetValue<IDataSourceCollection2>(parameters, StringResourceDecoder.Decrypt("", 61972)),
            mapSource,
            null);
        // The input page is tagged with InputDataPathChangedBy so that its changes are reported
        // under that statistics property.
        InstanceHolder0989.SetStatisticsProperty(inputPage, StatisticsPropertyType.InputDataPathChangedBy);

        var outputPage = InstanceHolder1029.CreateOutputPage(
            ProviderExtensions.GetValue<IDatasetSource>(parameters, StringResourceDecoder.Decrypt("", 58954)),
            StringResourceDecoder.Decrypt("", 62197));

        EnumSelectorViewModel<SplitAdjacentPolylinesMethod> methodPage = InstanceHolder3068.CreateEnumSelector(
            ProviderExtensions.GetValue<EnumValueParameter<SplitAdjacentPolylinesMethod>>(parameters, StringResourceDecoder.Decrypt("", 63610)));
        InstanceHolder1119.SetFlag(methodPage, false);

        // The field page takes a second argument drawn from the tool itself, which GetToolValue
        // reads and InstanceHolder1189.Convert transforms.
        var fieldPage = InstanceHolder1099.CreateFieldPage(
            ProviderExtensions.GetValue<FieldParameter>(parameters, StringResourceDecoder.Decrypt("", 62412)),
            InstanceHolder1189.Convert(InstanceHolder3078.GetToolValue(tool)));

        // Registration comes last, after every page is created and tagged, so any new page must be
        // built above before it is added to this array.
        InstanceHolder1019.SetPages(this, new ParameterPageViewModel[]
        {
            inputPage,
            outputPage,
            methodPage,
            fieldPage
        });
    }
}
