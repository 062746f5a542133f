/*
 * Names a single color choice, AccentColor, and marks it serializable.
 */
namespace SoldeVik.TelroDor.UI.Common
{
    [System.Serializable]
    public enum ColorSchemeColor
    {
        AccentColor
    }
}
