using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Addresses of the part's resource images that the toggle definition query button switches between (the filter, plain and green).
/// </summary>
internal static class Constants
{
    public static readonly Uri Filter16Path = ResourceImage("Filter16");
    public static readonly Uri Filter16GreenPath = ResourceImage("Filter16Green");
    public static readonly Uri Filter56Path = ResourceImage("Filter56");
    public static readonly Uri Filter56GreenPath = ResourceImage("Filter56Green");

    private static Uri ResourceImage(string name) =>
        new Uri($"pack://application:,,,/{typeof(Constants).Assembly.GetName().Name};component/Resources/{name}.png");
}
