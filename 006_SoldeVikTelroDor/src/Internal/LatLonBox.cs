namespace SoldeVik.TelroDor.Internal
{
    using System.Globalization;
    using System.Xml.Linq;
    using SoldeVik.TelroDor.Internal;

    /// <summary>
    /// Represents the latitude and longitude box, as well as the rotation about the box's center.
    /// </summary>
    internal sealed class LatLonBox
    {
        internal const string LatLonBoxTag = "LatLonBox";
        private const string sKmlDefaultNorth = "north";
        private const string sKmlDefaultSouth = "south";
        private const string sKmlDefaultEast = "east";
        private const string sKmlDefaultWest = "west";
        private const string sKmlDefaultRotation = "rotation";
        private const double iKmlDefaultRotation = 0.0;
        private double dNorth;
        private double dSouth;
        private double dEast;
        private double dWest;
        private double dRotation;

        /// <summary>
        /// Gets and sets the north edge value of the box in decimal degrees from the equator, in the range [-90, 90].
        /// </summary>
        public double North
        {
            get { return dNorth; }
            set { dNorth = value; }
        }

        /// <summary>
        /// Gets and sets the south edge value of the box in decimal degrees from the equator, in the range [-90, 90].
        /// </summary>
        public double South
        {
            get { return dSouth; }
            set { dSouth = value; }
        }

        /// <summary>
        /// Gets and sets the east edge value, in decimal degrees from the prime meridian, in the range [-180, 180].
        /// </summary>
        public double East
        {
            get { return dEast; }
            set { dEast = value; }
        }

        /// <summary>
        /// Gets and sets the west edge value, in decimal degrees from the prime meridian, in the range [-180, 180].
        /// </summary>
        public double West
        {
            get { return dWest; }
            set { dWest = value; }
        }

        /// <summary>
        /// Gets and sets rotates the box counterclockwise around its center.
        /// </summary>
        public double Rotation
        {
            get { return dRotation; }
            set { dRotation = value; }
        }

        /// <summary>
        /// Reads the values of this <see cref="LatLonBox" /> from an <see cref="XElement" />.
        /// </summary>
        /// <param name="latlonBoxElement">An <see cref="XElement" /> that represents a <see cref="LatLonBox" />.</param>
        protected internal void ReadXml(XElement latlonBoxElement)
        {
            if (latlonBoxElement == null) throw ExceptionFactory.CreateArgumentNull(StringDecoder.Decode("", 61240));
            double? north = latlonBoxElement.ParseKmlElementForOptionalDouble(sKmlDefaultNorth);
            double? south = latlonBoxElement.ParseKmlElementForOptionalDouble(sKmlDefaultSouth);
            double? west = latlonBoxElement.ParseKmlElementForOptionalDouble(sKmlDefaultWest);
            double? east = latlonBoxElement.ParseKmlElementForOptionalDouble(sKmlDefaultEast);
            if (north == null || south == null || east == null || west == null)
                throw ExceptionFactory.CreateInvalidLatLonBox();
            North = north.Value;
            South = south.Value;
            East = east.Value;
            West = west.Value;
            double? rotation = latlonBoxElement.ParseKmlElementForOptionalDouble(sKmlDefaultRotation);
            Rotation = rotation.GetValueOrDefault();
        }

        /// <summary>
        /// Creates an <see cref="XElement" /> based on this <see cref="LatLonBox" />.
        /// </summary>
        /// <returns>An <see cref="XElement" /> that represents this <see cref="LatLonBox" />.</returns>
        protected internal XElement ToXml()
        {
            XElement latlonBoxElement = new XElement(StringDecoder.Decode("⨋ɮ㜷ꋁᱪ殔赶ꨋᡴꗀ쏪໡᤹㐖퟿덝㎦䈂섽่蜊ⴥᘹ偭貺븷椺㯌嗎騝", 63112));
            latlonBoxElement.AddElementIfNotNull(new XElement(StringDecoder.Decode("⨓ɦ㜡ꋐᱜ殜赀ꨑᡉ", 62741),
                East.ToString(StringDecoder.Decode("", 58980), CultureInfo.InvariantCulture)));
            latlonBoxElement.AddElementIfNotNull(new XElement(StringDecoder.Decode("⨚ɩ㜵ꋜᱼ殆赵ꨙᡇꗏ쏦", 59403),
                West.ToString(StringDecoder.Decode("", 58980), CultureInfo.InvariantCulture)));
            latlonBoxElement.AddElementIfNotNull(new XElement(StringDecoder.Decode("⨊ɟ㜰ꋑᱸ殉赫ꨜᡔꗄ", 61052),
                North.ToString(StringDecoder.Decode("", 58980), CultureInfo.InvariantCulture)));
            latlonBoxElement.AddElementIfNotNull(new XElement(StringDecoder.Decode("⨐ɩ㜻ꋔᱵ殡", 61071),
                South.ToString(StringDecoder.Decode("", 58980), CultureInfo.InvariantCulture)));

            if (AbsoluteValueHelper.Abs(Rotation - 0.0d) > double.Epsilon)
                latlonBoxElement.AddElementIfNotNull(new XElement(StringDecoder.Decode("⨐ɩ㜻ꋞᱚ殢赳ꨉᡓꗟ쏻໣᤼", 57583),
                                                            Rotation.ToString(StringDecoder.Decode("", 58980), CultureInfo.InvariantCulture)));
            return latlonBoxElement;
        }
    }
}
