namespace SoldeVik.TelroDor.Internal
{
    internal struct UIntRect
    {
        public uint Left;

        public uint Top;

        public uint Right;

        public uint Bottom;
    }
}
