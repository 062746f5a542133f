/*
 * Holds the corners of a LatLonQuad as a CoordinateList. It reads them from the text of the
 * coordinates child and writes them back as that same single child.
 */
using System;
using System.Xml.Linq;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
    /// <remarks>The vertices are specified counter-clockwise starting with the lower left corner.
    /// <para Example="1">
    /// <coordinates>-81.229584000000006,28.80439,0 -80.888489999999997,28.819089999999999,0 -80.898393000000002,28.565287999999999,0 -81.241804999999996,28.553884000000004,0</coordinates>
    /// </para>
    /// </remarks>
    internal sealed class LatLonQuad
    {
        internal const string ElementTag = "LatLonQuad";

        private CoordinateList _coords;

        public CoordinateList Corners
        {
            get => _coords;
            set => _coords = value;
        }

        protected internal void ReadXml(XElement element)
        {
            if (element is null)
                throw new ArgumentNullException(nameof(element));

            string coordinateString = XmlExtensions2.GetString(element, CoordinateList.CoordinatesTag);
            // Each read builds a fresh list, so corners from an earlier read are replaced, not
            // added to.
            _coords = new CoordinateList();
            _coords.ParseCoordinates(coordinateString);
        }

        protected internal XElement ToXml()
        {
            XElement parent = new(KmlXml.KmlNamespace + ElementTag);

            // Corners must have been set by ReadXml or the property before this call, since
            // _coords is used without a null check.
            string coordinates = _coords.ToText();
            parent.Add(new XElement(KmlXml.KmlNamespace + CoordinateList.CoordinatesTag, coordinates));

            return parent;
        }
    }
}
