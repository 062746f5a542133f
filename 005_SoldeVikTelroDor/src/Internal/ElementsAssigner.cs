using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX feature's links.
/// </summary>
internal static class ElementsAssigner
{
    public static void fiho(GpxFeatureBase feature, IList<Link2> links) => feature.Elements = links;
}
