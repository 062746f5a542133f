namespace Licensing
{
    /// <summary>
    /// Validation outcome. The default value, zero, is Valid, so an unset result reads as Valid.
    /// </summary>
    public enum ValidationResult
    {
        Valid = 0,

        Invalid = 1,

        Pending = 2
    }
}
