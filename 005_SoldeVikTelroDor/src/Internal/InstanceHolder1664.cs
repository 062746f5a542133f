namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a subtype entry's code.
/// </summary>
internal static class InstanceHolder1664
{
    public static void epvn(DomainInfo info, int code) => info.Code = code;
}
