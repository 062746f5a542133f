/*
 * Ties the GPX export tool to the shared tool item base.
 */
using SoldeVik.TelroDor.Tools.GPX.ExportToGpx;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.ExportToGpx;

public class Export2GpxItem : ToolItem<Export2GpxTool>
{
}
