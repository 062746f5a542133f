using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a GPX feature's links.
/// </summary>
internal static class FeatureLinksSetter
{
    public static void SetLinks(GpxFeatureBase feature, List<Link2> links) => feature.Elements = links;
}
