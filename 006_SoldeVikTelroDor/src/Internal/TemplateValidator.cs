using SoldeVik.TelroDor.Geoprocessing.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class TemplateValidator
    {
        public static string Validate(GPWorkspaceInfo workspace, string name) => workspace.GetNameError(name);
    }
}
