using ArcGIS.Core.Data;
using ArcGIS.Desktop.Editing;
using System;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder465
{
    public static void dvsu(EditOperation operation, Action<EditOperation.IEditContext> action, Dataset dataset) => operation.Callback(action, dataset);
    public static void Callback(EditOperation operation, Action<EditOperation.IEditContext> action, Dataset dataset) => operation.Callback(action, dataset);
    public static void Invoke(EditOperation operation, Action<EditOperation.IEditContext> action, Dataset dataset) => operation.Callback(action, dataset);
}
