using System;
using System.IO;
using System.Linq;
using ArcGIS.Core.Data;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The rules an output name in a folder or a geodatabase meets.
/// </summary>
internal static class NameRules
{
    public static bool TryGetValidName(string location, string name, out string validName)
    {
        validName = string.Concat((name ?? string.Empty).Where(c => Array.IndexOf(Path.GetInvalidFileNameChars(), c) < 0));
        return !string.IsNullOrEmpty(name) && validName == name;
    }

    public static bool IsWithinLengthLimit(string location, string name) => Path.Combine(location ?? string.Empty, name ?? string.Empty).Length < 260;

    public static bool LocationExists(string location) => !string.IsNullOrEmpty(location) && Directory.Exists(location);

    public static bool NameExists(string location, string name) => File.Exists(Path.Combine(location, name)) || Directory.Exists(Path.Combine(location, name));

    public static bool MatchesExistingTable(Geodatabase geodatabase, string name)
        => geodatabase.GetDefinitions<TableDefinition>().Select(d => d.GetName()).Concat(geodatabase.GetDefinitions<FeatureClassDefinition>().Select(d => d.GetName()))
            .Any(existing => string.Equals(existing, name, StringComparison.OrdinalIgnoreCase) && !string.Equals(existing, name, StringComparison.Ordinal));
}
