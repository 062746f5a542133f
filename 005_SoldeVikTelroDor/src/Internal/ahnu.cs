namespace SoldeVik.TelroDor
{
    internal static class ahnu
    {
        /// <summary>
        /// The scheme item that a licence scheme's provider holds under an id.
        /// </summary>
        public static object ecoc(global::Licensing.IDataStorage provider, int id) => provider.ReadValue(id);
    }
}
