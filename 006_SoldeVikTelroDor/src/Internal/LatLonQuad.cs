namespace SoldeVik.TelroDor.Internal
{
    using System.Xml.Linq;
    using SoldeVik.TelroDor.Internal;
    using KML;

    //Represents a quadrilateral, used to plot a ground overlay onto the earth.
    internal sealed class LatLonQuad
    {
        internal const string LatLonQuadTag = "LatLonQuad";
        private CoordinateCollection coordinatesGroundOverlayCoordinates;

        /// <summary>
        /// Gets and sets the latitude and longitude values for four points, relative to the center of the earth.
        /// </summary>
        public CoordinateCollection Coordinates
        {
            get { return coordinatesGroundOverlayCoordinates; }
            set { coordinatesGroundOverlayCoordinates = value; }
        }

        /// <summary>
        /// Reads the <see cref="LatLonQuad" /> from an <see cref="XElement" />.
        /// </summary>
        /// <param name="latlonQuadElement">The lat lon quad element.</param>
        protected internal void ReadXml(XElement latlonQuadElement)
        {
            if (latlonQuadElement == null) throw ExceptionFactory.CreateArgumentNull(StringDecoder.Decode("", 62787));
            string coordinateValues = latlonQuadElement.ParseKmlElementForDouble(CoordinateCollection.CoordinatesElementName);
            Coordinates = new CoordinateCollection();
            Coordinates.ParseCoordinates(coordinateValues);
        }

        /// <summary>
        /// Creates an <see cref="XElement" /> based on the  <see cref="LatLonQuad" />.
        /// </summary>
        /// <returns>
        /// An <see cref="XElement" /> representing the <see cref="LatLonQuad" />.
        /// </returns>
        protected internal XElement ToXml()
        {
            XElement xelementLatLonQuad = new XElement(StringDecoder.Decode("⨄ɪ㜺ꋌᱶ殕赟꨻ᡭꗐ쏣໮᤺㐙퟽덖㎪䈊섯่蜖ⴾᙼ偤", 60543
                ));
            xelementLatLonQuad.AddElementIfNotNull(new XElement(StringDecoder.Decode("⨉ɳ㜨ꋞᱥ殆赲꨺ᡔꗖ쏭໷᤺㐝퟾덚㎪䈏섳່蜚ⴾ", 62405),
                                                                Coordinates.ToString()));
            return xelementLatLonQuad;
        }
    }
}
