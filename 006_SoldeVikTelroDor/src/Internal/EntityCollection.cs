namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// The licence records of a product version, under the version's id and key (its credential).
    /// </summary>
    internal sealed class EntityCollection : ProtectedCredential
    {
        public EntityCollection(string text, byte[] bytes) : base(text, bytes)
        {
        }
    }
}
