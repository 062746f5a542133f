using DataConnection = ObriNo.Licensing.Core.License;

namespace SoldeVik.TelroDor.Internal;

internal static class StaticInstanceHolder249
{
    public static bool cqou(string sessionName, DataConnection source, string category, string connectionId, string details, string datasetName, bool force) => SessionRegistry.SaveSession(sessionName, source, category, connectionId, details, datasetName, force);
}
