/*
 * A feature that holds at most one geometry, picked from its children on read and appended after
 * the feature content on write.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Placemark : KmlFeature
    {
        internal const string PlacemarkElement = @"Placemark";

        private Geometry2 _geometry;

        public Placemark()
        {}

        internal Placemark(KmlFeature source) : base(source)
        {}

        public Geometry2 Shape
        {
            get => _geometry;
            set => _geometry = value;
        }

        protected override string ElementName => PlacemarkElement;

        protected internal override void ReadXml(XElement source)
        {
            if (source is null == true)
            {
                throw new InvalidOperationException("Kein xml angegeben");
            }

            base.ReadXml(source);

            // Children are matched against every name in Geometry2.ElementNames; only the first
            // match is converted, so further geometries are dropped, and with none FirstOrDefault
            // passes null to ToAbstractGeometry.
            var geometryElements = source.ChildElementsByName(Geometry2.ElementNames).ToList();
            Shape = XmlHelper.ToAbstractGeometry(geometryElements.FirstOrDefault()); 
        }

        protected internal override XElement WriteXml()
        {
            var xml = base.WriteXml();
            // A placemark without geometry writes only the feature content.
            if (Shape != null == true)
            {
                xml.Add(Shape.ToXml());
            }

            return xml;
        }
    }
}
