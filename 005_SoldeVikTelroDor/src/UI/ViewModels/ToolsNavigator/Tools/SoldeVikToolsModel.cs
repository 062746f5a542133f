/*
 * Finds command items by reflection over the assembly that defines BaseCommandItem, and builds
 * history entries linked to them. GetTools builds its list once and caches it. GetHistory loads
 * the saved history, or uses an empty one if loading returns null. It pairs each entry with the
 * first BaseToolItem whose Name equals the entry's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Common.Commands;
using SoldeVik.TelroDor.Tools.History;
using System.IO;

namespace SoldeVik.TelroDor.UI.ViewModels.ToolsNavigator.Tools;

public sealed class SoldeVikToolsModel
{
    IList<ICommandDescriptor> _toolItemsGenerator;

    public IEnumerable<ICommandDescriptor> GetTools()
    {
        // The first call creates an instance of each concrete subclass through its parameterless
        // constructor, drops the service items and sorts the rest by Name. Later calls reuse the
        // same array.
        if (_toolItemsGenerator == null)
        {
            var toolBaseType = typeof(BaseCommandItem);
            _toolItemsGenerator = toolBaseType.Assembly.GetTypes().Where(a => !a.IsAbstract && toolBaseType.IsAssignableFrom(a))
                    .Select(a => (BaseCommandItem)Activator.CreateInstance(a)).Where(a => !a.IsService)
                    .OrderBy(a => a.Name).ToArray();
        }

        return _toolItemsGenerator;
    }

    public IEnumerable<ICommandDescriptor> GetHistory()
    {
        var contents = ToolsHistory.LoadFromXml() ?? new ToolsHistory();
        var items = GetTools().OfType<BaseToolItem>().ToList();
        // Select is lazy, so the matching and the wrapping run again each time the result is
        // enumerated.
        return contents.Items.Select(executionResult => new HistoryCommandItem(executionResult,
           items.FirstOrDefault(a => a.Name == executionResult.Id)));
    }

    private static string GetHistoryFilePath()
    {
        return Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "SoldeVikGO",
            "tool-history",
            "history.json");
    }
}
