namespace SoldeVik.TelroDor.Internal;

using System;
using System.Threading.Tasks;

/// <summary>
/// Runs a tool's update handler when the parameter's host parameters change.
/// </summary>
internal static class ParameterCallbackRegistrar
{
    public static void RegisterUpdateCallback(ToolParameter2 parameter, Func<Task> handler) => parameter.AddUpdateHandler(handler);
}
