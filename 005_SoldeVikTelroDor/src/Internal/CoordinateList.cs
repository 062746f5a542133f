/*
 * Converts a space-separated run of coordinate tuples into a list of Coordinate objects and back.
 * ParseCoordinates first replaces one string with another and then splits on spaces. It hands each
 * non-blank piece to Coordinate.Parse in comma mode and drops any piece that throws. ToText joins
 * each coordinate's Format output with single spaces. Each non-empty parse replaces the list
 * rather than adding to it.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Represents a list of geographic coordinates.
    /// </summary>
    internal sealed class CoordinateList
    {
        internal const string CoordinatesTag = "coordinates";

        /// <summary>
        /// Stays null until ParseCoordinates gets non-empty input or a caller assigns it, and
        /// ToText treats null as an empty list.
        /// </summary>
        private List<Coordinate> _coordinates;
        
        public CoordinateList() { }

        public List<Coordinate>? Coordinates
        {
            get => _coordinates;
            set => _coordinates = value;
        }

        internal void ParseCoordinates(string value)
        {
            // Coordinates are passed on the wire as <longitude>,<latitude>[,altitude]
            if (string.IsNullOrEmpty(value))
                return;

            value = value.Replace(StringResourceDecoder.Decode("", 57435), StringResourceDecoder.Decode("", 63325));

            // By happy coincidence, KML coordinates are also separated by spaces!
            string[] coords = value.Split(' ', StringSplitOptions.None);
            if (coords == null || coords.Length == 0)
                throw new InvalidOperationException("Invalid coordinates: " + value);

            // The capacity is the piece count, which can exceed the final count because blank and
            // unparsable pieces are skipped. For example, "1,2  3,4" splits into three pieces, one
            // of them empty, and yields two coordinates.
            Coordinates = new List<Coordinate>(coords.Length);

            for (int i = 0; i < coords.Length; i++)
            {
                string c = coords[i];
                // Consecutive or trailing spaces produce empty pieces, which are skipped here.
                if (string.IsNullOrEmpty(c.Trim()))
                    continue;

                // Any exception from Parse drops that piece and parsing continues with the next
                // one. For example, "5" has no comma and is dropped.
                try
                {
                    Coordinate coordinate = new Coordinate();
                    coordinate.Parse(c, false);
                    Coordinates.Add(coordinate);
                }
                catch
                {
                }
            }
        }

        internal string ToText()
        {
            StringBuilder ret = new StringBuilder();

            if (Coordinates != null)
            {
                foreach (Coordinate c in Coordinates)
                {
                    // The separator goes before every item except the first, so there is no
                    // leading or trailing space, and an empty or null list gives an empty string.
                    if (ret.Length > 0)
                        ret.Append(' ');
                    ret.Append(c.Format());
                }
            }

            return ret.ToString();
        }
    }
}
