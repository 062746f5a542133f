/*
 * Holds a KML TimeSpan as raw begin and end strings and does not parse them into dates. ReadXml
 * runs the base parsing first and then stores each value with surrounding whitespace trimmed.
 * WriteXml appends begin and then end to the base element, writing each child even when its value
 * is null, in which case the element is empty.
 */
using System;
using System.Xml.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TimeSpan2 : TimePrimitive
    {
        internal const string ElementName2 = "TimeSpan";

        private const string BEGIN_TAG = "begin";
        private const string END_TAG = "end";


        public TimeSpan2() { }

        internal TimeSpan2(string id) : base(id) { }

        public string Begin { get; set; }

        public string End { get; set; }


        protected override string ElementName { get { return "TimeSpan"; } }


        protected internal override void ReadXml(XElement element)
        {
            if (element == null)
                throw new ArgumentException("[KmlTimeSpan.OnParseXElement] Unexpected null value");

            // note: cascade execution!
            base.ReadXml(element);

            // Trimming means a value read and written back loses any leading or trailing
            // whitespace from the source.
            Begin = XObject.GetSafeElementValue(element, BEGIN_TAG).Trim();
            End = XObject.GetSafeElementValue(element, END_TAG).Trim();
        }

        protected internal override XElement WriteXml()
        {
            var element = base.WriteXml();
            // A null Begin or End still produces an element, just an empty one.
            element.Add(new XElement(XKml.GetExtendedElement(BEGIN_TAG), Begin));
            element.Add(new XElement(XKml.GetExtendedElement(END_TAG), End));
            return element;
        }
    }
}
