/*
 * Builds the "Export options" page from a collection parameter and a boolean parameter: both go to
 * the ParameterPageViewModel base, and each is also wrapped in its own control view model. The
 * collection parameter first gets a CollectionItemSelectorViewModel, which is then wrapped in a
 * CollectionValuesButtonViewModel exposed as ItemsViewModel. The boolean parameter gets a
 * BooleanControlViewModel exposed as UseZeroDateViewModel.
 */
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.UI.ViewModels.Pages;

namespace SoldeVik.TelroDor.UI.ViewModels
{
  public sealed class GpxExportOptionsPageViewModel : ParameterPageViewModel
  {
    public GpxExportOptionsPageViewModel(CollectionParameter timeZoneInfoParameter, BooleanValueParameter zeroDateParameter)
      : base(timeZoneInfoParameter, zeroDateParameter)
    {
      _title = "Export options";

      CollectionItemSelectorViewModel collectionItemSelectorViewModel = new
        CollectionItemSelectorViewModel(timeZoneInfoParameter);
      _itemsViewModel = new CollectionValuesButtonViewModel(collectionItemSelectorViewModel, false);
      _useZeroDateViewModel = new BooleanControlViewModel(zeroDateParameter);
    }

    readonly CollectionValuesButtonViewModel _itemsViewModel;
    public CollectionValuesButtonViewModel ItemsViewModel => _itemsViewModel;

    readonly BooleanControlViewModel _useZeroDateViewModel;
    public BooleanControlViewModel UseZeroDateViewModel => _useZeroDateViewModel;
  }
}
