/*
 * Binds ImportFromKmlTool to the generic ToolItem base and adds no members of its own.
 */
using SoldeVik.TelroDor.Tools.KML;
using SoldeVik.TelroDor.UI.Common.Commands;

namespace SoldeVik.TelroDor.UI.Tools.ImportDataFromKml
{
    public class ImportFromKmlItem : ToolItem<ImportFromKmlTool>
    {
    }
}
