using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder19912
{
    public static List<int> GetTarget(FeatureQueryBase query) => query.ObjectIds;
    public static List<int> dxxo(FeatureQueryBase query) => query.ObjectIds;
}
