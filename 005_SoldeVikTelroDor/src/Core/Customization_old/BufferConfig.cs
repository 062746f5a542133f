/*
 * Holds a buffer setting as a number and its unit, each with a declared customization default.
 */
#nullable disable


namespace SoldeVik.TelroDor.Core.Customization_old
{
    public sealed class BufferConfig
    {
        [CustomizableProperty(0.0)]
        public double Value { get; set; }
        [CustomizableProperty(typeof(Units), (int)Units.Meters)]
        public Units Units { get; set; }
    }
}
