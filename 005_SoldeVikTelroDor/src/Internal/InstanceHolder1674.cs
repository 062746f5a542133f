namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Sets a subtype entry's name.
/// </summary>
internal static class InstanceHolder1674
{
    public static void epvp(DomainInfo info, string name) => info.Name = name;
}
