using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    internal sealed class EmailInfo : IGpxSerializable
    {
        internal const string EmailKey = "email";

        private string address;

        private string name;

        /// <summary>
        /// The e-mail address.
        /// </summary>
        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value;
            }
        }

        /// <summary>
        /// The name belonging to the e-mail address.
        /// </summary>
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

        public EmailInfo() : base()
        {
        }

        public XElement ToXml(System.Xml.Linq.XNamespace defaultNamespace = null)
        {
            return XmlElementFactory.giq(StringDecryptor.DecryptString("", 58306));
        }

        /// <summary>
        /// Sets this instance's fields based on the XML.
        /// </summary>
        /// <param name="element">Element node from a XML serialization of an instance of this instance type.</param>
        public void FromXml(System.Xml.Linq.XElement element)
        {
            if (element == null)
            {
                return;
            }
            if (!ElementQuery.gio(element, StringDecryptor.DecryptString("", 60102)))
            {
                return;
            }
            Address = ValueConverter.gjg(AttributeFinder.gje(element, StringDecryptor.DecryptString("", 57954)));
            Name = ValueConverter.gjg(AttributeFinder.gje(element, StringDecryptor.DecryptString("", 60495)));
        }
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
