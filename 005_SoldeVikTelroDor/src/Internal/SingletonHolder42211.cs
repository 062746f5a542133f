using ArcGIS.Desktop.Editing;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder42211
{
    public static void dyos(EditOperation operation, EditOperationType type) => operation.EditOperationType = type;
}
