using System.Drawing;
using System.IO;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SharedInstanceHolder523
    {
        public static Bitmap utf(MemoryStream stream) => new Bitmap(stream);
    }
}
