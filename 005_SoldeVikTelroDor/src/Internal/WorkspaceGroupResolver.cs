using System;
using ArcGIS.Desktop.Core;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The workspace group of a catalog item that multi renaming reads: the item's name and the file or mobile geodatabase that holds it (none for a dataset of a folder).
/// </summary>
internal static class WorkspaceGroupResolver
{
    public static ItemMetadata Resolve(Item item)
    {
        var metadata = new ItemMetadata { ItemName = item.Name };
        for (var workspace = System.IO.Path.GetDirectoryName(item.Path); !string.IsNullOrEmpty(workspace) && metadata.DBName == null; workspace = System.IO.Path.GetDirectoryName(workspace))
            if (workspace.EndsWith(".gdb", StringComparison.OrdinalIgnoreCase) || workspace.EndsWith(".geodatabase", StringComparison.OrdinalIgnoreCase))
                metadata.DBName = workspace;
        return metadata;
    }
}
