/*
 * Holds a KML TimeStamp as one raw when string and does not parse it into a date. ReadXml runs the
 * base parsing first and then stores the trimmed when value. WriteXml adds a single when child to
 * the base element, and that child is empty when When is null.
 */
using System;
using System.Xml.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TimeStamp : TimePrimitive
    {
        internal const string ElementName3 = "TimeStamp";
        private const string WHEN_TAG = "when";

        public TimeStamp() { }

        internal TimeStamp(string id) : base(id) { }

        public string When { get; set; }

        protected override string ElementName { get { return "TimeStamp"; } }


        protected internal override void ReadXml(XElement element)
        {
            if (element == null)
                throw new ArgumentException("[KmlTimeStamp.OnParseXElement] Unexpected null value");

            // note: cascade execution!
            base.ReadXml(element);

            // Trimming removes whitespace around the timestamp text, so round-tripping does not
            // keep that padding.
            When = XObject.GetSafeElementValue(element, WHEN_TAG).Trim();
        }

        protected internal override XElement WriteXml()
        {
            var element = base.WriteXml();
            element.Add(new XElement(XKml.GetExtendedElement(WHEN_TAG), When));
            return element;
        }

    }
}
