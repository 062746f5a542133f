using ArcGIS.Desktop.Editing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The edit operation a create-features run writes in.
/// </summary>
internal static class SelfHolder1043
{
    public static EditOperation CreateEditOperation(CreateFeaturesTask task, string name) => task.CreateEditOperation(name);
}
