using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Validates an output name in a shapefile folder: the name may hold no character a file name may not hold.
/// </summary>
internal static class vty
{
    public static IMessageLog drny(IMessageLog log, string folder, string name)
    {
        if (name is null || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            log.AddError(SingletonHolder3315.cofi(vuh.droq(), name), ErrorSeverity.High);
        return log;
    }
}
