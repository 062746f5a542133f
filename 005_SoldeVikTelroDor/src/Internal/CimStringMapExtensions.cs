using System;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.CIM;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Extension methods for reading and writing LayerDefinition CIMStringMaps on
/// <see cref="Layer"/> and <see cref="StandaloneTable"/> objects.
/// </summary>
internal static class CimStringMapExtensions
{
    /// <summary>
    /// Returns the value of the CIMStringMap entry whose key equals <paramref name="key"/>,
    /// or <c>null</c> if not present.
    /// </summary>
    public static string GetLayerValue(this Layer layer, string key)
    {
        Argument.CheckIfNull(layer, nameof(layer));
        Argument.Check(!key.IsEmpty(), nameof(key), "Key cannot be null or empty.");

        CIMStringMap[]? defs = layer.GetDefinition().LayerDefinitions;
        if (defs is null || defs.Length == 0)
            return null;

        var match = defs.FirstOrDefault(m => m.Key.EqualsIgnoreCase(key));
        if (match is null)
            return null;

        return match.Value;
    }

    /// <summary>
    /// Async version of <see cref="GetLayerValue(Layer, string)"/>.
    /// </summary>
    public static Task<string> GetLayerValueAsync(this Layer layer, string key)
    {
        Argument.CheckIfNull(layer, nameof(layer));
        Argument.Check(!key.IsEmpty(), nameof(key), "Key cannot be null or empty.");

        return QueuedTask.Run(() =>
        {
            CIMStringMap[]? defs = layer.GetDefinition().LayerDefinitions;
            if (defs is null || defs.Length == 0)
                return null;

            var match = defs.FirstOrDefault(m => m.Key.EqualsIgnoreCase(key));
            return match is null ? null : match.Value;
        });
    }

    /// <summary>
    /// Returns the value of the CIMStringMap entry whose key equals <paramref name="key"/>,
    /// or <c>null</c> if not present.
    /// </summary>
    public static string GetTableValue(this StandaloneTable table, string key)
    {
        Argument.CheckIfNull(table, nameof(table));
        Argument.Check(!key.IsEmpty(), nameof(key), "Key cannot be null or empty.");

        CIMStringMap[]? defs = table.GetDefinition().LayerDefinitions;
        if (defs is null || defs.Length == 0)
            return null;

        var match = defs.FirstOrDefault(m => m.Key.EqualsIgnoreCase(key));
        if (match is null)
            return null;

        return match.Value;
    }

    /// <summary>
    /// Returns <c>true</c> if an entry with the given key exists on the layer's LayerDefinitions.
    /// </summary>
    public static bool HasLayerKey(this Layer layer, string key)
    {
        Argument.CheckIfNull(layer, nameof(layer));
        Argument.Check(!key.IsEmpty(), nameof(key), "Key cannot be null or empty.");

        CIMStringMap[]? defs = layer.GetDefinition().LayerDefinitions;
        if (defs is null || defs.Length == 0)
            return false;

        return defs.FirstOrDefault(m => m.Key.EqualsIgnoreCase(key)) is not null;
    }

    /// <summary>
    /// Async version of <see cref="HasLayerKey(Layer, string)"/>.
    /// </summary>
    public static Task<bool> HasLayerKeyAsync(this Layer layer, string key)
    {
        Argument.CheckIfNull(layer, nameof(layer));
        Argument.Check(!key.IsEmpty(), nameof(key), "Key cannot be null or empty.");

        return QueuedTask.Run(() =>
        {
            CIMStringMap[]? defs = layer.GetDefinition().LayerDefinitions;
            if (defs is null || defs.Length == 0)
                return false;

            return defs.FirstOrDefault(m => m.Key.EqualsIgnoreCase(key)) is not null;
        });
    }

    /// <summary>
    /// Removes the entry with the given key from the layer's LayerDefinitions, if present.
    /// </summary>
    public static void RemoveLayerKey(this Layer layer, string key)
    {
        Argument.CheckIfNull(layer, nameof(layer));
        Argument.Check(!key.IsEmpty(), nameof(key), "Key cannot be null or empty.");

        CIMBaseLayer def = layer.GetDefinition();
        CIMStringMap[] arrayMatches = def.LayerDefinitions;
        var list = arrayMatches?.ToList() ?? [];
        CIMStringMap match = list.FirstOrDefault(m => m.Key.EqualsIgnoreCase(key));

        if (match is not null)
            list.Remove(match);

        def.LayerDefinitions = list.ToArray();
        layer.SetDefinition(def);
    }

    /// <summary>
    /// Removes the entry with the given key from the standalone table's LayerDefinitions, if present.
    /// </summary>
    public static void RemoveTableKey(this StandaloneTable table, string key)
    {
        Argument.CheckIfNull(table, nameof(table));
        Argument.Check(!key.IsEmpty(), nameof(key), "Key cannot be null or empty.");

        CIMStandaloneTable def = table.GetDefinition();
        CIMStringMap[] arrayMatches = def.LayerDefinitions;
        var list = arrayMatches?.ToList() ?? [];
        CIMStringMap match = list.FirstOrDefault(m => m.Key.EqualsIgnoreCase(key));

        if (match is not null)
            list.Remove(match);

        def.LayerDefinitions = list.ToArray();
        table.SetDefinition(def);
    }

    // ------------------------------------------------------------------
    // SETTERS
    // ------------------------------------------------------------------

    /// <summary>
    /// Sets the value of the entry with the given key. If the key does not exist it is added.
    /// </summary>
    public static void SetLayerValue(this Layer layer, string key, string value)
    {
        Argument.CheckIfNull(layer, nameof(layer));
        Argument.Check(!key.IsEmpty(), nameof(key), "Key cannot be null or empty.");
        Argument.Check(!value.IsEmpty(), nameof(value), "Value cannot be null or empty.");

        CIMBaseLayer def = layer.GetDefinition();
        CIMStringMap[] arrayMatches = def.LayerDefinitions;
        var list = arrayMatches?.ToList() ?? [];
        CIMStringMap match = list.FirstOrDefault(m => m.Key.EqualsIgnoreCase(key));

        if (match is not null)
        {
            match.Key = key;
            match.Value = value;
        }
        else
        {
            match = new CIMStringMap();
            match.Key = key;
            match.Value = value;
            list.Add(match);
        }

        def.LayerDefinitions = list.ToArray();
        layer.SetDefinition(def);
    }

    /// <summary>
    /// Async version of <see cref="SetLayerValue(Layer, string, string)"/>.
    /// </summary>
    public static async Task SetLayerValueAsync(this Layer layer, string key, string value)
    {
        Argument.CheckIfNull(layer, nameof(layer));
        Argument.Check(!key.IsEmpty(), nameof(key), "Key cannot be null or empty.");
        Argument.Check(!value.IsEmpty(), nameof(value), "Value cannot be null or empty.");

        await QueuedTask.Run(() =>
        {
            CIMBaseLayer def = layer.GetDefinition();
            CIMStringMap[] arrayMatches = def.LayerDefinitions;
            var list = arrayMatches?.ToList() ?? new System.Collections.Generic.List<CIMStringMap>();
            CIMStringMap match = list.FirstOrDefault(m => m.Key.EqualsIgnoreCase(key));

            if (match is not null)
            {
                match.Key = key;
                match.Value = value;
            }
            else
            {
                match = new CIMStringMap();
                match.Key = key;
                match.Value = value;
                list.Add(match);
            }

            def.LayerDefinitions = list.ToArray();
            layer.SetDefinition(def);
        });
    }

    /// <summary>
    /// Sets the value of the entry with the given key on a standalone table.
    /// If the key does not exist it is added.
    /// </summary>
    public static void SetTableValue(this StandaloneTable table, string key, string value)
    {
        Argument.CheckIfNull(table, nameof(table));
        Argument.Check(!key.IsEmpty(), nameof(key), "Key cannot be null or empty.");
        Argument.Check(!value.IsEmpty(), nameof(value), "Value cannot be null or empty.");

        CIMStandaloneTable def = table.GetDefinition();
        CIMStringMap[] arrayMatches = def.LayerDefinitions;
        var list = arrayMatches?.ToList() ?? [];
        CIMStringMap match = list.FirstOrDefault(m => m.Key.EqualsIgnoreCase(key));

        if (match is not null)
        {
            match.Key = key;
            match.Value = value;
        }
        else
        {
            match = new CIMStringMap();
            match.Key = key;
            match.Value = value;
            list.Add(match);
        }

        def.LayerDefinitions = list.ToArray();
        table.SetDefinition(def);
    }
}
