/*
 * Adds two plain double offsets, X and Y, to the inherited source properties, stored and returned
 * without any checks.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class EnvelopeOptions : SourceProperties
    {
        private double xOffset;
        private double yOffset;

        public double XOffset
        {
            get { return xOffset; }
            set { xOffset = value; }
        }

        public double YOffset
        {
            get { return yOffset; }
            set { yOffset = value; }
        }
    }
}
