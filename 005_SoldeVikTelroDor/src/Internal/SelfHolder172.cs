using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder172
{
    public static void fjgt(KmlFeature feature, List<SimpleData> value) => feature.TimeSpans = value;
}
