using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder2185
{
    public static void Remove(FrameworkState state, string stateId) => state.Deactivate(stateId);
}
