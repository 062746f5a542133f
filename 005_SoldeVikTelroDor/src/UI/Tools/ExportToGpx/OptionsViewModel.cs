/*
 * Builds the time settings page of the GPX export options from a time zone dictionary parameter
 * and a zero date boolean parameter. The time zone choice is shown through a collection values
 * button, and the zero date flag through a boolean view model.
 */
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Utilities;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.ExportToGpx;

public sealed class OptionsViewModel : ParameterPageViewModel
{
    public OptionsViewModel(DictionaryParameter timeZoneInfoParameter,
                            BooleanParameter zeroDateParameter) :
                                base([timeZoneInfoParameter, zeroDateParameter])
    {
        _title = "Time settings";

        // With sort set to false, the time zone entries keep the order the dictionary parameter
        // supplies them in.
        ItemsViewModel = new CollectionValuesButtonViewModel(new CollectionItemSelectorViewModel(timeZoneInfoParameter),
                                                             sort: false);

        UseZeroDateViewModel = new BooleanViewModel(zeroDateParameter);

        // Only the zero date view model is registered as a sub-page. The time zone button is
        // exposed just through its property.
        AddSubPage(UseZeroDateViewModel);
    }

    public BooleanViewModel UseZeroDateViewModel { get; }

    public CollectionValuesButtonViewModel ItemsViewModel { get; }
}
