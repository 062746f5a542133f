namespace SoldeVik.TelroDor
{
    internal static class ahnt
    {
        /// <summary>
        /// The provider of a licence scheme.
        /// </summary>
        public static global::Licensing.IDataStorage ecoa(global::ObriNo.Licensing.Core.LicenseScheme scheme) => scheme.emef;
    }
}
