using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The display tables of a map that a display table's relationship classes lead to (the tables Table to Excel exports beside it).
    /// </summary>
    internal static class DisplayTableRelates
    {
        public static IEnumerable<IDisplayTable> GetRelatedDisplayTables(this IDisplayTable displayTable, Map map, bool recursive)
        {
            List<IDisplayTable> candidates = map.GetLayersAsFlattenedList().OfType<IDisplayTable>()
                .Concat(map.GetStandaloneTablesAsFlattenedList().OfType<IDisplayTable>()).ToList();
            var seen = new HashSet<IDisplayTable> { displayTable };
            var pending = new Queue<IDisplayTable>();
            pending.Enqueue(displayTable);
            while (pending.Count > 0)
            {
                IDisplayTable current = pending.Dequeue();
                HashSet<string> destinations = current.GetTable().GetRelationshipClassDefinitions()
                    .Select(definition => definition.GetDestinationClass()).ToHashSet(StringComparer.OrdinalIgnoreCase);
                foreach (IDisplayTable candidate in candidates)
                {
                    if (seen.Contains(candidate) || !destinations.Contains(candidate.GetTable()?.GetName() ?? string.Empty))
                        continue;
                    seen.Add(candidate);
                    yield return candidate;
                    if (recursive)
                        pending.Enqueue(candidate);
                }
            }
        }
    }
}
