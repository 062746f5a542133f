/*
 * Converts a LatLonBox element with north, south, east and west edges and an optional rotation to
 * and from this object. ReadXml insists on all four edges and throws otherwise, which
 * GroundOverlay.Parse catches to drop the box. ToXml writes the four edges on every call and
 * writes rotation only when it is not zero.
 */
using System;
using System.Xml.Linq;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Represents an area defined within EPSG:4326 which is Geographic latitude/longitude on a spheroidal datum. 
    /// Essentially lat/lon without a height component.
    /// </summary>
    internal sealed class LatLonBox
    {
        internal const string ElementTag = "LatLonBox";
        private const string NorthElement = "north";
        private const string SouthElement = "south";
        private const string EastElement = "east";
        private const string WestElement = "west";
        private const string RotationElement = "rotation";
        private const double DefaultRotation = 0.0;

        private double _north;
        private double _south;
        private double _east;
        private double _west;
        private double _rotation;

        public double North
        {
            get => _north;
            set => _north = value;
        }

        public double South
        {
            get => _south;
            set => _south = value;
        }

        public double East
        {
            get => _east;
            set => _east = value;
        }

        public double West
        {
            get => _west;
            set => _west = value;
        }

        public double Rotation
        {
            get => _rotation;
            set => _rotation = value;
        }

        protected internal void ReadXml(XElement element)
        {
            if (element is null)
                throw new ArgumentNullException(nameof(element));

            double? north = XmlExtensions2.GetDouble(element, NorthElement);
            double? south = XmlExtensions2.GetDouble(element, SouthElement);
            double? east = XmlExtensions2.GetDouble(element, EastElement);
            double? west = XmlExtensions2.GetDouble(element, WestElement);
            // All four edges are checked before any field is set, so a box missing, for example,
            // west throws with its earlier values untouched.
            if (!north.HasValue || !south.HasValue || !east.HasValue || !west.HasValue)
                throw new ApplicationException();

            _north = north.Value;
            _south = south.Value;
            _east = east.Value;
            _west = west.Value;
            // A missing rotation becomes 0.0, the same as DefaultRotation, so ToXml then leaves it
            // out.
            _rotation = XmlExtensions2.GetDouble(element, RotationElement).GetValueOrDefault();
        }

        protected internal XElement ToXml()
        {
            XElement parent = new XElement(KmlXml.KmlNamespace + ElementTag);

            parent.Add(new XElement(KmlXml.KmlNamespace + NorthElement, _north));
            parent.Add(new XElement(KmlXml.KmlNamespace + SouthElement, _south));
            parent.Add(new XElement(KmlXml.KmlNamespace + EastElement, _east));
            parent.Add(new XElement(KmlXml.KmlNamespace + WestElement, _west));
            // Rotation is skipped only when its distance from 0.0 is at most double.Epsilon, in
            // practice 0 or -0. A rotation of 45 is written, while a rotation of 0 read from a
            // file is not written back.
            if (Math.Abs(_rotation - DefaultRotation) > double.Epsilon)
                parent.Add(new XElement(KmlXml.KmlNamespace + RotationElement, _rotation));

            return parent;
        }
    }
}
