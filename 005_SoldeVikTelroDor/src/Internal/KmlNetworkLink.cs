using System;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// This feature represents a pointer to a secondary KML file or other file types used by KML.
    /// The link to the file is held by <see cref="Link" />.
    /// </summary>
    internal sealed class KmlNetworkLink : KmlFeature
    {
        #region Constants

        /// <summary>
        /// Gets the tag of the element to which this object is mapped to in the XML representation
        /// of a KML document.
        /// </summary>
        internal const string ElementTag = "NetworkLink";

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="KmlNetworkLink"/> class.
        /// </summary>
        internal KmlNetworkLink()
		{}

        /// <summary>
        /// Initializes a new instance of the <see cref="KmlNetworkLink"/> class.
        /// </summary>
        /// <param name="feature">The <see cref="KmlFeature"/> from which the properties
        ///  should be copied.</param>
        internal KmlNetworkLink(KmlFeature feature) : base(feature)
        {}

        #endregion

        #region Properties

        /// <summary>
        /// Gets or set the link to the <see cref="KmlLink"/>.
        /// </summary>
        internal KmlLink Link { get; set; }

        /// <inheritdoc />
        protected override string Tag => ElementTag;

        #endregion

        #region Methods

        /// <inheritdoc />
        protected internal override void Parse(XElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            base.Parse(element);

            Link = XmlExtensions2.GetValue<KmlLink>(element, KmlLink.ElementTag) ?? XmlExtensions2.GetValue<KmlLink>(element, KmlLink.UrlAttributeName);
        }

		/// <inheritdoc />
        protected internal override XElement ToXml()
        {
            var element = base.ToXml();
            element.Add(this.Link.ToXml());
            return element;
        }

        #endregion
    }
}
