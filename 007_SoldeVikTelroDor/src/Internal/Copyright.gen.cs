using System;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    internal sealed class Copyright : IGpxSerializable
    {
        internal const string CopyrightKey = "copyright";

        private int? year;

        private string holder;

        private string url;

        /// <summary>
        /// The year the copyright was claimed by this holder.
        /// </summary>
        public int? Year
        {
            get
            {
                return year;
            }
            set
            {
                year = value;
            }
        }

        /// <summary>
        /// Typically a person name or organization.
        /// </summary>
        public string Holder
        {
            get
            {
                return holder;
            }
            set
            {
                holder = value;
            }
        }

        /// <summary>
        /// URL to the copyright online.
        /// </summary>
        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }

        public Copyright() : base()
        {
        }

        public XElement ToXml(System.Xml.Linq.XNamespace defaultNamespace = null)
        {
            return XmlElementFactory.giq(StringDecryptor.DecryptString("", 61987));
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
            if (!ElementQuery.gio(element, StringDecryptor.DecryptString("", 60655)))
            {
                return;
            }

            DateTime? date = DateParser.goi(element, StringDecryptor.DecryptString("", 60179));
            int? claimedYear;
            if (date.HasValue)
            {
                claimedYear = date.Value.Year;
            }
            else
            {
                claimedYear = default(int?);
            }

            Year = claimedYear;

            Holder = AttributeReader.gik(element, StringDecryptor.DecryptString("", 62181));

            XAttribute urlAttribute = AttributeFinder.gje(element, StringDecryptor.DecryptString("", 59146));
            Url = urlAttribute == null ? null : urlAttribute.Value;
        }
    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
