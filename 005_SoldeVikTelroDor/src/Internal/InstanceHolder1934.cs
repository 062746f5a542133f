namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder1934
{
    public static void SetValue(SelectionExtentTask task, bool hasZ) => task.HasZ = hasZ;
}
