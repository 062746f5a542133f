namespace ObriNo.Licensing.Core
{
    /// <summary>
    /// Scheme provider that delivers licensing scheme
    /// </summary>
    public class LicenseScheme : global::System.IDisposable
    {
        private global::Licensing.IDataStorage provider;

        internal LicenseScheme(global::Licensing.IDataStorage _val)
        {
            provider = _val;
        }

        /// <summary>
        /// Returns scheme item by specified marker
        /// </summary>
        ///
        /// <param name="id">scheme marker</param>
        ///
        /// <returns>scheme item by specified marker</returns>
        public object this[int id] { get { return global::SoldeVik.TelroDor.ahnu.ecoc(global::SoldeVik.TelroDor.ahnt.ecoa(this), id); } }

        internal global::Licensing.IDataStorage emef => provider;

        /// <summary>
        /// Dispose licensing provider
        /// </summary>
        public void Dispose()
        {
            global::SoldeVik.TelroDor.ahmt.ecma(provider);
        }
    }

}
