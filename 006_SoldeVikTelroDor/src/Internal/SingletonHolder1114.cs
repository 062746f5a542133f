using System;

namespace SoldeVik.TelroDor.Internal
{
    // The real roots of a t² + b t + c = 0, ascending; a leading coefficient within the tolerance makes it linear.
    internal static class SingletonHolder1114
    {
        public static int wrm(double a, double b, double c, double tolerance, double[] roots)
        {
            if (Math.Abs(a) <= tolerance)
            {
                if (Math.Abs(b) <= tolerance)
                    return 0;
                roots[0] = -c / b;
                return 1;
            }
            double discriminant = b * b - 4.0 * a * c;
            if (discriminant < 0.0)
                return 0;
            if (discriminant == 0.0)
            {
                roots[0] = -b / (2.0 * a);
                return 1;
            }
            double root = Math.Sqrt(discriminant);
            double first = (-b - root) / (2.0 * a), second = (-b + root) / (2.0 * a);
            roots[0] = Math.Min(first, second);
            roots[1] = Math.Max(first, second);
            return 2;
        }
    }
}
