using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal;

internal static class ResourceSessions
{
    public static IEnumerable<ResourceSession> Get(CachedResource resource) => resource.Items;
}
