using System.Drawing;
using System.Drawing.Imaging;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Reads an image's pixel format.
/// </summary>
internal static class acvr
{
    public static PixelFormat efqw(Bitmap bitmap) => bitmap.PixelFormat;
}
