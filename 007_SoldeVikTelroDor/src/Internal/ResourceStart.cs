using System;

namespace SoldeVik.TelroDor.Internal;

internal static class ResourceStart
{
    public static DateTime? Get(CachedResource resource) => resource.ExpiryDate;
}
