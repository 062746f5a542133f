/*
 * Pairs a location string with its LocationType, as plain properties without change notification.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
  public class LocationViewModel : BaseViewModel
  {
    public string Location { get; set; }

    public LocationType LocationType { get; set; }
  }
}
