using System;
using System.Xml.Linq;

namespace SoldeVik.GPX
{
    /// <summary>
    /// Represents a link to this GPX document.
    /// </summary>
    public sealed class Link : GpxElement, IGpxText
    {
        internal const string Tag = "link";

        private string href;
        /// <summary>
        /// Gets or sets the href value. This is required.
        /// </summary>
        public string Href { get { return href; } set { href = value; } }

        private string text;
        /// <summary>
        /// Gets or sets the text label for the link. This is optional.
        /// </summary>
        public string Text { get { return text; } set { text = value; } }

        private string type;
        /// <summary>
        /// Gets or sets the type of content (MIME type) linked to. This is optional.
        /// </summary>
        public string Type { get { return type; } set { type = value; } }

        /// <summary>
        /// Serializes this <see cref="GpxElement"/> to 
        /// its XML representation.
        /// </summary>
        /// <param name="ns">The GPX schema namespace.</param>
        /// <returns>An <see cref="XElement"/> representing this
        /// <see cref="GpxElement"/>.</returns>
        public XElement Serialize(XNamespace ns = null)
        {
            XElement element = new XElement(Link.Tag);
            element.Add(new XAttribute("href", this.Href));

            if (!string.IsNullOrWhiteSpace(this.Text)) element.Add(new XElement((ns ?? XNamespace.None) + "text", this.Text));
            if (!string.IsNullOrWhiteSpace(this.Type)) element.Add(new XAttribute("type", this.Type));
            return element;
        }

        /// <summary>
        /// Deserializes the specified element into this <see cref="Link"/> instance.
        /// </summary>
        /// <param name="element">The element to deserialize.</param>
        public void Deserialize(XElement element)
        {
            if (element == null) return;
            if (!element.IsNamed(Link.Tag)) return;

            this.Href = (string)element.Attribute("href");

            this.Text = element.ElementValue("text");
            this.Type = element.ElementValue("type");
        }

        /// <summary>
        /// Converts this instance to a string.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents this <see cref="Link"/>.</returns>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(this.Text)) return string.Concat("<a href=\"", this.Href, "\">", this.Href, "</a>");
            return string.Concat("<a href=\"", this.Href, "\">", this.Text, "</a>");
        }

        /// <summary>
        /// Parses the GPX text from the specified text.
        /// </summary>
        /// <param name="str">The string to parse.</param>
        public void FromString(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                if (str.Contains("<a href="))
                {
                    int offset = str.IndexOf("href=\"") + 6;
                    try
                    {
                        int end = str.IndexOf("\"", offset);
                        this.Href = str.Substring(offset, end - offset);
                    }
                    catch { }

                    try
                    {
                        int textOffset = str.IndexOf("\">") + 2;
                        int textEnd = str.IndexOf("</a>", textOffset);
                        this.Text = str.Substring(textOffset, textEnd - textOffset);
                    }
                    catch { }

                    if (string.Equals(this.Href, this.Text)) this.Text = null;
                }
                else this.Href = str;
            }
        }
    }
}
