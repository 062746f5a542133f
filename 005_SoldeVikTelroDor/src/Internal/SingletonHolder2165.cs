using ArcGIS.Desktop.Framework;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The host's states, which switch the conditions of the add-in's commands.
/// </summary>
internal static class SingletonHolder2165
{
    public static FrameworkState GetTarget() => FrameworkApplication.State;
}
