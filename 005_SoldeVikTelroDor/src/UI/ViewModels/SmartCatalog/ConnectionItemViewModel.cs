/*
 * Wraps a catalog item as a compact-style entry that records its connection kind. It labels the
 * entry with the item's name and blocks both renaming and copying.
 */
using GongSolutions.Wpf.DragDrop;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

public class ConnectionItemViewModel : ItemViewModel
{

    public ConnectionItemViewModel(
        ItemWrapper item,
        ConnectionType connectionType
    )
        : base(item, ViewStyle.Compact)
    {
        ConnectionType = connectionType;
    }

    /// <summary>
    /// Set once in the constructor; the drive subclass passes ConnectionType.Drive here.
    /// </summary>
    public ConnectionType ConnectionType { get; }

    public override string DisplayName => Item.Name;

    public override bool CanRename => false; // Project and FGDB connections cannot be renamed

    public override bool CanCopy => false; // Connections cannot be copied
} 
