/*
 * Binds ImportFromGpxTool to the generic ToolItem base and adds no members of its own.
 */
using SoldeVik.TelroDor.Tools.GPX.Import;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.ImportFromGpx
{
    public class ImportFromGpxItem : ToolItem<ImportFromGpxTool>
    {
    }
}
