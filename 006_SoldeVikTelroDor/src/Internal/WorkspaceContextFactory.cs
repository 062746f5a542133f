using SoldeVik.TelroDor.Geoprocessing.Data;

namespace SoldeVik.TelroDor.Internal
{
    internal static class WorkspaceContextFactory
    {
        public static FieldRules GetFieldRules(GPWorkspaceInfo workspace) => workspace.GetWorkspaceFactory();
    }
}
