using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder166
{
    public static List<StyleSelector> fjgh(KmlFeature feature) => feature.Fields;
}
