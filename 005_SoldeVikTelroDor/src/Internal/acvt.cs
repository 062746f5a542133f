using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Writes an image to a stream.
/// </summary>
internal static class acvt
{
    public static void efra(Bitmap image, Stream stream, ImageFormat format) => image.Save(stream, format);
}
