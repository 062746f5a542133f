/*
 * Product key material that ILicenseService2.GetProduct hands back: a key and its initialisation
 * vector.
 */
namespace Licensing
{
    public sealed class KeyMaterial
    {
        public byte[] Key { get; set; }

        public byte[] Iv { get; set; }
    }
}
