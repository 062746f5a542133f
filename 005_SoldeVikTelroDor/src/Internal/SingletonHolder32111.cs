using System.Collections.Generic;
using SoldeVik.TelroDor.Core.Customization_old;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The customize dialog's view model over the customizers, with one of them selected.
/// </summary>
internal static class SingletonHolder32111
{
    public static object CreateViewModel(IEnumerable<ToolCustomizer> customizers, ToolCustomizer selected)
        => new SoldeVik.TelroDor.UI.Service.Customize.CustomizeViewModel(customizers, selected);
}
