using SoldeVik.TelroDor.Geoprocessing.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DatasetNameValidator
    {
        public static string GetValidName(GPWorkspaceInfo workspace, string name) => workspace.SanitizeName(name);
    }
}
