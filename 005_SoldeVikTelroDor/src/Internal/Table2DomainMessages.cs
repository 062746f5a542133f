using SoldeVik.TelroDor.UI.Properties;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The Table to domain tool's validation messages, looked up by their resource names in the part's UI resources.
/// </summary>
internal static class Table2DomainMessages
{
    public static string NoSuitableField() => Resources.ResourceManager.GetString(nameof(NoSuitableField), Resources.Culture);

    public static string InvalidDomainName() => Resources.ResourceManager.GetString(nameof(InvalidDomainName), Resources.Culture);

    public static string DomainExists() => Resources.ResourceManager.GetString(nameof(DomainExists), Resources.Culture);

    public static string FieldNotFound() => Resources.ResourceManager.GetString(nameof(FieldNotFound), Resources.Culture);

    public static string InvalidFieldType() => Resources.ResourceManager.GetString(nameof(InvalidFieldType), Resources.Culture);
}
