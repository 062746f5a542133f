using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Enums;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The domain split policy of a host split policy.
/// </summary>
internal static class InstanceHolder1633
{
    public static DomainSplitPolicy epcl(SplitPolicy policy) => policy.ToDomainSplitPolicy();
}
