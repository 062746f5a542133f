/*
 * Names each action the manager can carry out with an explicit integer: 0 to 2, then 11 to 16
 * (ActivateLicense's 0x10 is 16), then 21 to 22, not in declaration order.
 */
namespace ObriNo.Licensing.Desktop.Manager
{
    using System;

    [Serializable]
    public enum ActionType
    {
        ActivateLicense = 0x10,
        ActivateTrialLicense = 12,
        InstallDemoLicense = 11,
        InstallLicense = 13,
        OpenInstallLicense = 1,
        OpenInstallTrialLicense = 2,
        OpenMainWindow = 0,
        SendTelemetryOnInstall = 0x15,
        SendTelemetryOnUninstall = 0x16,
        SetActiveLicense = 15,
        UninstallLicense = 14
    }
}
