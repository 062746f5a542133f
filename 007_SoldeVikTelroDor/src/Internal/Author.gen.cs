/*
 * Holds an author record made of a name, an EmailInfo and a GpxLink, and fills it from an XML
 * element. FromXml reads the name through AttributeReader.gik and passes the two child parts to
 * XmlExtensions.DeserializeChild, so EmailInfo and GpxLink each read their own elements. ToXml
 * returns what XmlElementFactory.giq builds from a key and does not read these fields.
 */
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    internal sealed class Author : IGpxSerializable
    {
        private string name;

        private EmailInfo email;

        private GpxLink contributor;

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
        /// Child element providing the email address.
        /// </summary>
        public EmailInfo Email
        {
            get
            {
                return email;
            }
            set
            {
                email = value;
            }
        }

        public GpxLink Contributor
        {
            get
            {
                return contributor;
            }
            set
            {
                contributor = value;
            }
        }

        public Author() : base()
        {
        }

        public XElement ToXml(System.Xml.Linq.XNamespace defaultNamespace = null)
        {
            return XmlElementFactory.giq(StringDecryptor.DecryptString("", 58736));
        }

        /// <summary>
        /// Sets this instance's fields based on the XML.
        /// </summary>
        /// <param name="element">Element node from a XML serialization of an instance of this instance type.</param>
        public void FromXml(System.Xml.Linq.XElement element)
        {
            // A null element leaves every property as it was. Unlike PackageMetadata.FromXml, this
            // method makes no ElementQuery.gio check before reading.
            if (element == null)
            {
                return;
            }
            Name = AttributeReader.gik(element, StringDecryptor.DecryptString("", 57557));
            // If this lookup throws, Name has already been replaced, while Email and Contributor
            // keep their earlier values.
            Email = XmlExtensions.DeserializeChild<EmailInfo>(element, StringDecryptor.DecryptString("", 62523));
            Contributor = XmlExtensions.DeserializeChild<GpxLink>(element, StringDecryptor.DecryptString("", 60313));
        }
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
