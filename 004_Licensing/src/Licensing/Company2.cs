namespace Licensing
{
    /// <summary>
    /// Exposes CompanyName as a static readonly field initialized to null.
    /// </summary>
    internal static class Company2
    {
        public static readonly string CompanyName = null;
    }
}
