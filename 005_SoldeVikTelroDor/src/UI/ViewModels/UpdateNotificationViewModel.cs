/*
 * Holds the state behind an update notice: the running and offered versions, two opt-out flags the
 * view binds to, and two commands that open the release-notes and download addresses. The
 * constructor requires all four values to be non-null. The flags change through the base class's
 * SetProperty, and each command is built on first access and then reused.
 */
using System;
using System.Windows.Input;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels;

public sealed class UpdateNotificationViewModel : BaseViewModel
{
    private ICommand _seeWhatsNewCmd, _downloadCmd;

    private bool _disbaleUpdateNotification, _doNotNotifyAboutThisVersion;
    private readonly Uri _whatsNewUri, _downloadUri;

    public UpdateNotificationViewModel(
        Version currentVersion,
        Version newVersion,
        Uri whatsNewUri,
        Uri downloadUri)
    {
        // Each argument is checked in turn, so the first null one is the one the exception names.
        if (currentVersion == null)
        {
            throw new ArgumentNullException(nameof(currentVersion));
        }

        if (newVersion == null)
        {
            throw new ArgumentNullException(nameof(newVersion));
        }

        if (whatsNewUri == null)
        {
            throw new ArgumentNullException(nameof(whatsNewUri));
        }

        if (downloadUri == null)
        {
            throw new ArgumentNullException(nameof(downloadUri));
        }

        CurrentVersion = currentVersion;
        NewVersion = newVersion;
        _whatsNewUri = whatsNewUri;
        _downloadUri = downloadUri;
    }

    public bool DisbaleUpdateNotification
    {
        get => _disbaleUpdateNotification;
        set => SetProperty(ref _disbaleUpdateNotification, value);
    }

    public bool DoNotNotifyAboutThisVersion
    {
        get => _doNotNotifyAboutThisVersion;
        set => SetProperty(ref _doNotNotifyAboutThisVersion, value);
    }

    public Version CurrentVersion { get; }
    public Version NewVersion { get; }

    /// <summary>
    /// The command parameter is ignored; ??= creates the command once, so later reads return the
    /// same instance.
    /// </summary>
    public ICommand SeeWhatsNewCommand => _seeWhatsNewCmd ??= new RelayCommand(_ =>
        System.Diagnostics.Process.Start(_whatsNewUri.ToString()));

    public ICommand DownloadCommand => _downloadCmd ??= new RelayCommand(_ =>
        System.Diagnostics.Process.Start(_downloadUri.ToString()));
}
