using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder165
{
    public static void fjgf(KmlFeature feature, List<StyleSelector> value) => feature.Fields = value;
}
