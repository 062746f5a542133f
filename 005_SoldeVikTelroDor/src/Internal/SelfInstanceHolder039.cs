using DataConnection = ObriNo.Licensing.Core.License;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal;

internal static class SelfInstanceHolder039
{
    public static Task<bool> fbpo(string sessionName, DataConnection source, string category, string connectionId, string details, string datasetName, bool force) => SessionRegistry.SaveSessionAsync(sessionName, source, category, connectionId, details, datasetName, force);
}
