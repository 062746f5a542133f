namespace SoldeVik.TelroDor
{
    internal static class ahmt
    {
        /// <summary>
        /// Disposes a licence scheme's provider, where it holds anything to release.
        /// </summary>
        public static void ecma(global::Licensing.IDataStorage provider) => (provider as global::System.IDisposable)?.Dispose();
    }
}
