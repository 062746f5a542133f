/*
 * Translates a KmlImgFormat value into the matching drawing ImageFormat, file extension, MIME type
 * and fallback color, each through a switch over the enum.
 */
using System.Drawing;
using System.Drawing.Imaging;
using SoldeVik.TelroDor.Configurator.Configs;
using static SoldeVik.TelroDor.Internal.Constants;

namespace SoldeVik.TelroDor.Internal;

internal sealed class ImageFormatHelper
{
    internal const string PngExtension = ".png";
    internal const string JpegExtension = ".jpeg";

    /// <summary>
    /// PNG yields Color.Empty, while JPEG and any unrecognised value fall back to
    /// ColorDefaults.GetDefaultColor(), so this method never throws.
    /// </summary>
    internal static Color GetFallbackColor(KmlImgFormat val)
    {
        return val switch
        {
            KmlImgFormat.Png => System.Drawing.Color.Empty,
            KmlImgFormat.Jpeg => ColorDefaults.GetDefaultColor(),
            _ => ColorDefaults.GetDefaultColor()
        };
    }

    /// <summary>
    /// Unlike GetFallbackColor, this method and the two below throw ArgumentOutOfRangeException for
    /// any value other than Png or Jpeg, so a new enum member needs a case in each.
    /// </summary>
    internal static ImageFormat GetImageFormat(KmlImgFormat val)
    {
        return val switch
        {
            KmlImgFormat.Png => global::System.Drawing.Imaging.ImageFormat.Png,
            KmlImgFormat.Jpeg => global::System.Drawing.Imaging.ImageFormat.Jpeg,
            _ => throw new ArgumentOutOfRangeException($"Unknown {nameof(KmlImgFormat)} '{val}'.")
        };
    }

    internal static string GetFileExtension(KmlImgFormat val)
    {
        return val switch
        {
            KmlImgFormat.Png => PngExtension,
            KmlImgFormat.Jpeg => JpegExtension,
            _ => throw new ArgumentOutOfRangeException($"Unknown {nameof(KmlImgFormat)} '{val}'.")
        };
    }

    internal static string GetMimeType(KmlImgFormat val)
    {
        return val switch
        {
            KmlImgFormat.Png => "image/png",
            KmlImgFormat.Jpeg => FormatStringJpeg,
            _ => throw new ArgumentOutOfRangeException($"Unknown {nameof(KmlImgFormat)} '{val}'.")
        };
    }
}
