namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The registration of the GPX plug-in datasource with the part.
/// </summary>
internal sealed class RegistrationInfo
{
    public static RegistrationInfo Create() => new RegistrationInfo();
}
