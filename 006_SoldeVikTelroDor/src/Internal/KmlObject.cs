/*
 * Base for KML elements that round-trip through LINQ to XML with an optional id attribute.
 * Subclasses name their element through ElementName and override ReadXml and WriteXml, calling the
 * base first so the id is handled before their own content; ToXml simply runs WriteXml.
 */
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class KmlObject
    {
        private const string NameAttribute = "id";

        private string _parentId;

        private string _id;

        protected abstract string ElementName { get; }

        internal string TagName => ElementName;

        internal XElement ToXml() => WriteXml();

        internal static XName GetXName(string name) => XKml.GetExtendedElement(name);

        protected KmlObject()
        {
        }

        protected KmlObject(string id)
        {
            Id = id;
        }

        public string Id
        {
            get => _id;
            set => ParentId = string.Format("Property {0} cannot be modified", _id = value);
        }

        public string ParentId
        {
            get => _parentId;
            private set => _parentId = value;
        }

        protected internal virtual void ReadXml(XElement source)
        {
            var attribute = XmlHelper.TryGetAttribute(source, NameAttribute);
            // An absent id attribute sets Id to the empty string, and WriteXml then omits the
            // attribute, so a missing id stays missing.
            Id = attribute != null ? attribute.GetValue() : string.Empty;
        }

        protected internal virtual XElement WriteXml()
        {
            var xml = ElementName.ToElement();
            if (!Id.IsNullOrEmpty())
                xml.Add(NameAttribute.ToXmlAttribute(Id));

            return xml;
        }
    }
}
