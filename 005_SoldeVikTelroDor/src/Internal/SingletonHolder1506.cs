namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// A label in its normalized form.
/// </summary>
internal static class SingletonHolder1506
{
    public static string Normalize(string label) => label.Normalize();
}
