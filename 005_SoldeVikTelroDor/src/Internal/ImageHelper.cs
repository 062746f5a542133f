using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The address of an image the commands show: an image address is handed back as it is, an icon id is looked up among
/// the part's resource images of that size.
/// </summary>
internal static class ImageHelper
{
    public static Uri GetImageUri(string image, int size) =>
        Uri.TryCreate(image, UriKind.Absolute, out Uri uri) ? uri : image.ToImage(size);
}
