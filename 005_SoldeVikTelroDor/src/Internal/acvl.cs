using System.Drawing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Loads an image file.
/// </summary>
internal static class acvl
{
    public static Bitmap efqk(string path) => new Bitmap(path);
}
