using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder153
{
    public static List<SimpleData> fjfh(KmlFeature feature) => feature.TimeSpans;
}
