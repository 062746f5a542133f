#pragma warning disable 1591

namespace SoldeVik.TelroDor.Internal
{
    public class KeyMaterial
    {
        public byte[] Key { get; set; }

        public byte[] Iv { get; set; }
    }
}

#pragma warning restore 1591
