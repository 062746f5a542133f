/*
 * Declares GetTools as a sequence of strings, but its body returns default, which is null for this
 * type.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Tools;

public sealed class ArcGISTools
{
    public IEnumerable<string> GetTools()
    {
        return default;
    }
}
