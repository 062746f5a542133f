/*
 * Holds the single href value of a KML Link element on top of the id that the base class reads and
 * writes.
 */
using System;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Link : KmlObject
    {

        internal const string LinkElement = "Link";

        private const string xmlAttrib_href = "href";

        internal const string UrlElement = @"Url";



        private string m_href;

        public Link()
        {
        }

        internal Link(string id) : base(id)
        {
        }

        internal string Href
        {
            get => m_href;
            set => m_href = value;
        }

        protected override string ElementName => LinkElement;

        protected internal override void ReadXml(XElement source)
        {
            // Null input is rejected before the base class touches it, giving an
            // InvalidOperationException instead of a null dereference.
            if (source is null == true)
            {
                throw new InvalidOperationException("Kein xml angegeben");
            }

            base.ReadXml(source);

            // The href is taken from a child element, not from an attribute.
            Href = source.GetElementValue("href");
        }

        protected internal override XElement WriteXml()
        {
            var xml = base.WriteXml();

            xml.Add(Href);

            return xml;
        }
    }
}
