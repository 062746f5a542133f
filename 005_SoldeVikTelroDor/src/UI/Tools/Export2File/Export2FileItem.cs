/*
 * Binds Export2FileTool to the generic ToolItem base, adding no members of its own.
 */
using ArcGIS.Core.CIM;
using SoldeVik.TelroDor.Enums;
using SoldeVik.TelroDor.Tools.ExportToFile;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.UI.ViewModels;

namespace SoldeVik.TelroDor.UI.Tools.Export2File
{
	public class Export2FileItem : ToolItem<Export2FileTool> { }
}
