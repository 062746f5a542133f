using System.Drawing;
using System.Drawing.Imaging;

namespace SoldeVik.TelroDor.Internal
{
    internal static class cer
    {
        public static PixelFormat rej(Bitmap bitmap) => bitmap.PixelFormat;
    }
}
