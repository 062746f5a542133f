namespace SoldeVik.TelroDor.Tools.Parameters;

public sealed class OutputWorkspaceInfo
{
}
