using SoldeVik.TelroDor.Tools.Settings;

namespace SoldeVik.TelroDor.Internal;

internal static class Slot265
{
    public static string GetSoundFolder() => NotificationsSettings.GetDefaultSoundFolder();
}
