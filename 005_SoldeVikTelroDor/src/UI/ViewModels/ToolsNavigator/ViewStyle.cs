/*
 * Three layouts for the tools navigator. This enum is separate from the two-member ViewStyle in
 * the parent namespace.
 */
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Properties;
using SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator;

namespace SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator
{
    public enum ViewStyle
    {
        List,

        Details,

        Tiles
    }
}
