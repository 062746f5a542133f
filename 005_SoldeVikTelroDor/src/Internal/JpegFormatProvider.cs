using System.Drawing.Imaging;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The JPEG image format.
/// </summary>
internal static class JpegFormatProvider
{
    public static ImageFormat dqyi() => ImageFormat.Jpeg;
}
