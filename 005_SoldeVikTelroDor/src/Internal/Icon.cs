/*
 * Reads and writes a KML Icon element whose only own content is an href child, on top of whatever
 * the base object reads and writes. Two icons are equal when their href strings match.
 */
using System;
using System.Xml.Linq;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class Icon : KmlObject, IEquatable<Icon>
    {
        internal const string ElementTag = "Icon";
        private const string HrefElementName = "href";
        private string _href;

        public Icon() : base() { }

        internal Icon(string href) : base(href) { }

        public string Href
        {
            get => _href;
            set => _href = value;
        }

        protected override string Tag => ElementTag;

        protected internal override void Parse(XElement element)
        {
            if (element is null)
                throw new ArgumentNullException(nameof(element));

            base.Parse(element);

            _href = XmlExtensions2.GetString(element, HrefElementName);
        }

        protected internal override XElement ToXml()
        {
            XElement parent = base.ToXml();
            // The href child is written on every call. With a null href, XElement ignores the null
            // content and emits an empty element.
            parent.Add(new XElement(KmlXml.KmlNamespace + HrefElementName, _href));
            return parent;
        }

        public bool Equals(Icon other)
        {
            if (other is null)
                return false;

            // Only href is compared, with ordinal case-sensitive string equality, so state kept by
            // the base object plays no part.
            return string.Equals(_href, other.Href);
        }
    }
}
