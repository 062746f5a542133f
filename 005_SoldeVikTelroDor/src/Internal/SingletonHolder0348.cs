using System.Windows.Markup;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The markup language of a language tag.
/// </summary>
internal static class SingletonHolder0348
{
    public static XmlLanguage dieg(string languageTag) => XmlLanguage.GetLanguage(languageTag);
}
