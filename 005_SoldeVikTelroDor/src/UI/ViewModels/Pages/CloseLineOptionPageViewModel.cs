/*
 * Presents a CloseLineOption parameter as a boolean page, passing CLOSE_LINE and DONT_CLOSE_LINE
 * to EnumAsBooleanPageViewModel as the two enum values behind its boolean.
 */
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.Parameters;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.Pages
{
  public class CloseLineOptionPageViewModel : EnumAsBooleanPageViewModel<CloseLineOption>
  {
    public CloseLineOptionPageViewModel(EnumValueParameter<CloseLineOption> enumValueParameter) 
      : base(enumValueParameter, CloseLineOption.CLOSE_LINE, CloseLineOption.DONT_CLOSE_LINE)
    {
    }
  }
}
