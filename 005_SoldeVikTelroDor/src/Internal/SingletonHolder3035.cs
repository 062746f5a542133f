using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3035
{
    public static Task codd(Action action, TaskCreationOptions options = TaskCreationOptions.None) => QueuedTask.Run(action, options);
}
