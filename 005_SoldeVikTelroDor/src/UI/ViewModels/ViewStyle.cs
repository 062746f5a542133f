/*
 * Two view densities, compact and detailed, separate from the navigator's three-layout ViewStyle.
 */
namespace SoldeVik.TelroDor.UI.ViewModels
{
    public enum ViewStyle
    {
        Compact,
        Detailed
    }
}
