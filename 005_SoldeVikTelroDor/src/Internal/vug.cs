using System.IO;
using System.Linq;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Checks a file name: the valid name is the name without the characters a file name may not hold.
/// </summary>
internal static class vug
{
    public static bool droo(string folder, string name, ref string validName)
    {
        validName = string.Concat((name ?? string.Empty).Where(c => System.Array.IndexOf(Path.GetInvalidFileNameChars(), c) < 0));
        return !string.IsNullOrEmpty(name) && validName == name;
    }
}
