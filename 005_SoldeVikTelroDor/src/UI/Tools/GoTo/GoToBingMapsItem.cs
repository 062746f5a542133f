/*
 * Gives GoToBingMapsTool the shared GoTo command item behaviour and adds nothing of its own.
 */
using SoldeVik.TelroDor.Tools.GoTo;

namespace SoldeVik.TelroDor.UI.Tools.GoTo
{
    public sealed class GoToBingMapsItem : GoToBaseItem<GoToBingMapsTool> { }
}
