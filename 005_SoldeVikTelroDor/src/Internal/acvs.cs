using System.Drawing;
using System.Drawing.Imaging;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Copies a region of an image.
/// </summary>
internal static class acvs
{
    public static Bitmap efqy(Bitmap bitmap, Rectangle region, PixelFormat format) => bitmap.Clone(region, format);
}
