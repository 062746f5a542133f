using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class Geometry2 : KmlObject
    {
        internal static readonly List<string> ElementNames = new List<string>
        {
            KmlPoint.PointElementName, LineString.LineStringName, LinearRing.LinearRingName, KmlPolygon.PolygonElementName,
            MultiGeometry.MultiGeometryName, KmlTrack.TrackElementName, MultiTrack.MultiTrackName
        };

        internal static Geometry2 CreateInstance(XElement element)
        {
            if (element == null)
                return null;

            Geometry2 geometry = null;
            string name = element.Name.LocalName;
            if (name == KmlPoint.PointElementName)
                geometry = new KmlPoint();
            else if (name == LineString.LineStringName)
                geometry = new LineString();
            else if (name == LinearRing.LinearRingName)
                geometry = new LinearRing();
            else if (name == KmlPolygon.PolygonElementName)
                geometry = new KmlPolygon();
            else if (name == MultiGeometry.MultiGeometryName)
                geometry = new MultiGeometry();
            else if (name == KmlTrack.TrackElementName)
                geometry = new KmlTrack();
            else if (name == MultiTrack.MultiTrackName)
                geometry = new MultiTrack();

            if (geometry != null)
                geometry.ReadXml(element);
            return geometry;
        }

        protected internal override void ReadXml(XElement source) => ReadKml(source);

        protected internal override XElement WriteXml() => WriteKml();

        protected internal virtual void ReadKml(XElement source) => base.ReadXml(source);

        protected internal virtual XElement WriteKml() => base.WriteXml();

        internal void Read(XElement source) => ReadXml(source);

        internal XElement Write() => WriteXml();
    }
}
