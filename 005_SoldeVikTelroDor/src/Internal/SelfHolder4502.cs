using ArcGIS.Core.Data;
using ArcGIS.Desktop.Editing;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfHolder4502
{
    public static void dvrq(EditOperation.IEditContext context, Dataset dataset) => context.Invalidate(dataset);
    public static void Invalidate(EditOperation.IEditContext context, Dataset dataset) => context.Invalidate(dataset);
    public static void Invoke(EditOperation.IEditContext context, Dataset dataset) => context.Invalidate(dataset);
}
