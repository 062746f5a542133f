using System;
using System.Xml.Linq;

namespace SoldeVik.GPX
{
    /// <summary>
    /// Represents the copyright and license information for this GPX document.
    /// </summary>
    public sealed class Copyright : GpxElement
    {
        internal const string Tag = "copyright";

        private int? year;
        /// <summary>
        /// Gets or sets the year of the copyright. This is optional.
        /// </summary>
        public int? Year { get { return year; } set { year = value; } }

        private string license;
        /// <summary>
        /// Gets or sets a URL to the license. This is optional.
        /// </summary>
        public string License { get { return license; } set { license = value; } }

        private string author;
        /// <summary>
        /// Gets or sets the name of the author. This is required.
        /// </summary>
        public string Author { get { return author; } set { author = value; } }

        /// <summary>
        /// Serializes this <see cref="GpxElement"/> to 
        /// its XML representation.
        /// </summary>
        /// <param name="ns">The GPX schema namespace.</param>
        /// <returns>An <see cref="XElement"/> representing this
        /// <see cref="GpxElement"/>.</returns>
        public XElement Serialize(XNamespace ns = null)
        {
            return new XElement(Copyright.Tag);
        }

        /// <summary>
        /// Deserializes the specified element into this <see cref="Copyright"/> instance.
        /// </summary>
        /// <param name="element">The element to deserialize.</param>
        public void Deserialize(XElement element)
        {
            if (element == null) return;
            if (!element.IsNamed(Copyright.Tag)) return;

            this.Year = element.ElementDateTime("year")?.Year;
            this.Author = element.ElementValue(Email.Tag);

            this.License = (string)element.Attribute("license");
        }
    }
}
