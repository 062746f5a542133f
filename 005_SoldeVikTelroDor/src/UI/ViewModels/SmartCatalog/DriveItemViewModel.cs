/*
 * Shows a local drive as a connection entry. The wrapped item is built from the drive's root
 * directory path.
 */
using GongSolutions.Wpf.DragDrop;
using System.Windows;
using System.IO;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.UI.ViewModels.SmartCatalog;

public class DriveItemViewModel : ConnectionItemViewModel
{
    private readonly DriveInfo _driveInfo;

    /// <summary>
    /// A null driveInfo throws while the base arguments are evaluated.
    /// </summary>
    public DriveItemViewModel(DriveInfo driveInfo)
        : base(ItemWrapper.Create(driveInfo.RootDirectory.FullName), ConnectionType.Drive)
    {
        _driveInfo = driveInfo;
    }

    /// <summary>
    /// Adds the root path in parentheses after the item name, replacing the name-only label of the
    /// base class.
    /// </summary>
    public override string DisplayName => $"{Item.Name} ({Item.Path})";
} 
