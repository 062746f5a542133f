/*
 * Holds two values; Default is zero, so an unset flag reads as Default.
 */
namespace SoldeVik.TelroDor.UI.Common.DragAndDrop
{
    /// <summary>
    /// Control flag passed on drop
    /// </summary>
    public enum ControlDroping
    {
        Default,
        Control
    }    
}
