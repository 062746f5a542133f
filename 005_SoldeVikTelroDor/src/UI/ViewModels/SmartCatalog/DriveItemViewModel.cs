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

    public DriveItemViewModel(DriveInfo driveInfo)
        : base(new ItemWrapper(driveInfo), ConnectionType.Drive)
    {
        _driveInfo = driveInfo;
    }

    public override string DisplayName => $"{Model.DisplayName} ({Model.Name})";
} 
