using System;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

/// <summary>
/// Event arguments for item renaming events
/// </summary>
public class ItemRenamedEventArgs : EventArgs
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ItemRenamedEventArgs"/> class.
    /// </summary>
    /// <param name="oldPath">The old path of the item.</param>
    /// <param name="newPath">The new path of the item.</param>
    public ItemRenamedEventArgs(string oldPath, string newPath)
    {
        OldPath = oldPath;
        NewPath = newPath;
    }

    /// <summary>
    /// Gets the old path of the item.
    /// </summary>
    public string OldPath { get; }

    /// <summary>
    /// Gets the new path of the item.
    /// </summary>
    public string NewPath { get; }
} 
