/*
 * Holds a rectangular extent and round-trips its X and Y limits through a bounds element: ToXml
 * writes them as four attributes, and FromXml reads the same four names back, parsing with the
 * invariant culture.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class ExtentBounds : IXmlSerializable2
    {
        internal const string Tag = "bounds";
        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }
        public double ZMin { get; set; }
        public double ZMax { get; set; }

        public XElement ToXml(XNamespace ns = null)
        {
            var bounds = new XElement(Tag);
            bounds.Add(new XAttribute("xMin", XMin));
            bounds.Add(new XAttribute("yMin", YMin));
            bounds.Add(new XAttribute("xMax", XMax));
            bounds.Add(new XAttribute("yMax", YMax));
            return bounds;
        }

        public void FromXml(XElement element)
        {
            if (element is null)
                return;

            bool isBounds = element.HasElementValue(ExtentBounds.Tag);
            if (!isBounds)
                return;

            XMin = Convert.ToDouble(element.FirstAttributeNamed("xMin").Value, CultureInfo.InvariantCulture);
            YMin = Convert.ToDouble(element.FirstAttributeNamed("yMin").Value, CultureInfo.InvariantCulture);
            XMax = Convert.ToDouble(element.FirstAttributeNamed("xMax").Value, CultureInfo.InvariantCulture);
            YMax = Convert.ToDouble(element.FirstAttributeNamed("yMax").Value, CultureInfo.InvariantCulture);
        }
    }
}
