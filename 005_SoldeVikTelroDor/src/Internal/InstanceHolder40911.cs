using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Core.Geoprocessing;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The error messages of a geoprocessing result.
/// </summary>
internal static class InstanceHolder40911
{
    public static IEnumerable<IGPMessage> dubs(IGPResult result) => result.Messages?.Where(message => message.Type == GPMessageType.Error);
}
