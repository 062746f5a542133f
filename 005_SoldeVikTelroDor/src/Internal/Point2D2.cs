/*
 * A mutable pair of double coordinates with plain get and set accessors and no checks. Both values
 * start at zero because no constructor sets them.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Point2D2
    {
        private double x;
        private double y;

        public double X
        {
            get
            {
                return x;
            }
            set
            {
                x = value;
            }
        }

        public double Y
        {
            get
            {
                return y;
            }
            set
            {
                y = value;
            }
        }
    }
}
