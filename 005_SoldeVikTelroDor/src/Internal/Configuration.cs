namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The add-in's fixed settings that its helpers read.
/// </summary>
internal static class Configuration
{
    /// <summary>
    /// What a field name that had to be shortened or made unique ends with (FieldValidation's message names it).
    /// </summary>
    public const string DisplayFieldSuffix = "_";
}
