using System;
using System.Xml.Linq;

namespace SoldeVik.GPX
{
    /// <summary>
    /// Represents an email address.
    /// </summary>
    public sealed class Email : GpxElement
    {
        internal const string Tag = "email";

        private string id;
        /// <summary>
        /// Gets or sets the id (the part before the &quot;@&quot;). This is required.
        /// For example, in &quot;email@example.com&quot;, 
        /// the ID is &quot;email&quot;.
        /// </summary>
        public string Id { get { return id; } set { id = value; } }

        private string domain;
        /// <summary>
        /// Gets or sets the domain (the part after the &quot;@&quot;). This is required.
        /// For example, in &quot;email@example.com&quot;, 
        /// the domain is &quot;example.com&quot;.
        /// </summary>
        public string Domain { get { return domain; } set { domain = value; } }

        /// <summary>
        /// Serializes this <see cref="GpxElement"/> to 
        /// its XML representation.
        /// </summary>
        /// <param name="ns">The GPX schema namespace.</param>
        /// <returns>An <see cref="XElement"/> representing this
        /// <see cref="GpxElement"/>.</returns>
        public XElement Serialize(XNamespace ns = null)
        {
            return new XElement(Email.Tag);
        }

        /// <summary>
        /// Deserializes the specified element into this <see cref="Email"/> instance.
        /// </summary>
        /// <param name="element">The element to deserialize.</param>
        public void Deserialize(XElement element)
        {
            if (element == null) return;
            if (!element.IsNamed(Email.Tag)) return;

            this.Id = (string)element.Attribute("id");
            this.Domain = (string)element.Attribute("domain");
        }
    }
}
