namespace Licensing
{
    /// <summary>
    /// License terms: perpetual or subscription. The default value, zero, is Perpetual.
    /// </summary>
    public enum LicenseType2
    {
        Perpetual = 0,

        Subscription = 1
    }
}
