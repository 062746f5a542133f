/*
 * Binds ExportCoordinatesTool to the generic ToolItem base, adding no members.
 */
using SoldeVik.TelroDor.Tools.ExportCoordinates;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.ExportCoordinates
{
    public class ExportCoordinatesItem : ToolItem<ExportCoordinatesTool> { }
}
