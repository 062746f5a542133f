namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder1944
{
    public static void SetValue(SelectionExtentTask task, bool hasM) => task.HasM = hasM;
}
