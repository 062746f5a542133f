using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The address of a command's icon of the given size among the part's resource images (Resources/&lt;icon id&gt;&lt;size&gt;.png).
/// </summary>
internal static class IconUriExtensions
{
    public static Uri ToImage(this string iconId, int size) =>
        new Uri($"pack://application:,,,/{typeof(IconUriExtensions).Assembly.GetName().Name};component/Resources/{iconId}{size}.png");
}
