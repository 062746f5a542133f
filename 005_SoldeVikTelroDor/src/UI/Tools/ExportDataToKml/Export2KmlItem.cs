/*
 * Ties the KML export tool to the shared tool item base.
 */
using SoldeVik.TelroDor.Tools.KML;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.ExportDataToKml;

public class Export2KmlItem : ToolItem<Export2KmlTool>
{
}
