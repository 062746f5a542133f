using ArcGIS.Desktop.Editing;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder5012
{
    public static EditOperation Invoke(AsyncFeatureEditor editor, string name) => editor.CreateEditOperation(name);
}
