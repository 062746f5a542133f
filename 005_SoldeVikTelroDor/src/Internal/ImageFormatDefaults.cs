using System.Drawing.Imaging;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The PNG image format.
/// </summary>
internal static class ImageFormatDefaults
{
    public static ImageFormat dqyg() => ImageFormat.Png;
}
