using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2175
{
    public static void Add(FrameworkState state, string stateId) => state.Activate(stateId);
}
