/*
 * Parses one coordinate tuple from text into X, Y and Z and writes it back out in the separator
 * style it was read with. Parse splits on a comma or a space and reads the parts with the
 * invariant culture: the first two parts become X and Y, and a third becomes Z. It also remembers
 * which separator it used. Format later picks one of two format strings from that remembered flag,
 * so its output follows whatever the last Parse call chose.
 */
using System;
using System.Globalization;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Represents a single geographic coordinate.
    /// </summary>
    internal sealed class Coordinate
    {
        /// <summary>
        /// Only Parse sets this, and Format reads it to choose the output format, so it stays false
        /// for a coordinate that was never parsed.
        /// </summary>
        private bool _spaceSeparated;
        private double _x;
        private double _y;
        private double _z;

        public double X
        {
            get { return _x; }
            set { _x = value; }
        }

        public double Y
        {
            get { return _y; }
            set { _y = value; }
        }

        public double Z
        {
            get { return _z; }
            set { _z = value; }
        }

        internal void Parse(string value, bool spaceSeparated = false)
        {
            if (value == null)
                throw new ArgumentNullException(StringResourceDecoder.Decode("", 60073));

            _spaceSeparated = spaceSeparated;
            string[] parts = value.Split(_spaceSeparated ? ' ' : ',', StringSplitOptions.None);
            // Input with fewer than two parts, such as "10" with no separator, is rejected. A part
            // that fails to parse as a number is skipped and keeps the previous value, so "a,5"
            // sets only Y.
            if (parts == null || parts.Length < 2)
                throw new ArgumentException(value, StringResourceDecoder.Decode("", 60073));

            CultureInfo culture = CultureInfo.InvariantCulture;
            if (double.TryParse(parts[0], NumberStyles.Any, culture, out double x))
                X = x;

            if (double.TryParse(parts[1], NumberStyles.Any, culture, out double y))
                Y = y;

            // Z is read only when there are exactly three parts, so four or more parts leave Z
            // unchanged.
            if (parts.Length == 3 && double.TryParse(parts[2], NumberStyles.Any, culture, out double z))
                Z = z;
        }

        internal string Format()
        {
            if (_spaceSeparated)
                return string.Format(CultureInfo.InvariantCulture, StringResourceDecoder.Decode("", 59674), X, Y, Z);

            return string.Format(CultureInfo.InvariantCulture, StringResourceDecoder.Decode("", 61671), X, Y, Z);
        }
    }
}
