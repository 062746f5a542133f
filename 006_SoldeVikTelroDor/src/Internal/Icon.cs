namespace SoldeVik.TelroDor.Internal
{
    using System;
    using System.Linq;
    using System.Xml;
    using System.Xml.Linq;
    using SoldeVik.TelroDor.Internal;
    using KML;

    /// <summary>
    /// Represents the link to the image of an overlay.
    /// </summary>
    internal sealed class Icon : KmlObject, IEquatable<Icon>
    {
        internal const string IconTag = "Icon";
        private const string sKmlDefaultIconHref = "href";
        private string strIconFile;

        /// <summary>
        /// Initializes a new instance of the <see cref="Icon" /> class.
        /// </summary>
        public Icon() : base() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Icon" /> class.
        /// </summary>
        /// <param name="baseKmlObject">Passes to the constructor of the ancestor class <see cref="KmlObject" />.</param>
        internal Icon(string baseKmlObject) : base(baseKmlObject) { }

        /// <summary>
        /// Gets and sets the reference to the image file.
        /// </summary>
        public string Href
        {
            get { return strIconFile; }
            set { strIconFile = value; }
        }

        /// <summary>
        /// Gets the xml tag name for this object.
        /// </summary>
        protected override string ElementName
        {
            get { return IconTag; }
        }

        /// <summary>
        /// Constructs an <see cref="Icon" /> class from a Xml element.
        /// </summary>
        /// <param name="iconElement">The XML element to use.</param>
        protected internal override void ReadXml(XElement iconElement)
        {
            if (iconElement == null) throw ExceptionFactory.CreateArgumentNull(StringDecoder.Decode("", 63265));
            base.ReadXml(iconElement);
            Href = iconElement.ParseKmlElementForDouble("1");
        }

        /// <summary>
        /// Creates an <see cref="XElement" /> based on this <see cref="Icon" />.
        /// </summary>
        /// <returns>An <see cref="XElement" /> that represents this <see cref="Icon" />.</returns>
        protected internal override XElement WriteXml()
        {
            XElement xelementIcon = base.WriteXml();

            xelementIcon.AddElementIfNotNull(new XElement("5", this.Href));
            return xelementIcon;
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns><c>true</c> if the current object is equal to the <paramref name="other" /> parameter; otherwise, <c>false</c>.</returns>
        public bool Equals(Icon other)
        {
            return other != null && string.Equals(this.Href, other.Href);
        }
    }
}
