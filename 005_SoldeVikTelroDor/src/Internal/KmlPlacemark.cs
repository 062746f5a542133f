using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// A feature with an associated geometry.
    /// </summary>
    internal sealed class KmlPlacemark : KmlFeature
    {
        #region Constants

        /// <summary>
        /// The tag of the element to which this object is mapped to in the XML representation
        /// of a KML document.
        /// </summary>
        internal const string ElementTag = "Placemark";

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="KmlPlacemark"/> class.
        /// </summary>
        public KmlPlacemark()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KmlPlacemark"/> class.
        /// </summary>
        /// <param name="feature">The <see cref="KmlFeature"/> from which the properties
        ///  should be copied.</param>
        internal KmlPlacemark(KmlFeature feature) : base(feature)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the geometry of the placemark.
        /// </summary>
        public KmlGeometry Geometry { get; set; }

        /// <inheritdoc />
        protected override string Tag => ElementTag;

        #endregion

        #region Methods

        /// <inheritdoc />
        protected internal override void Parse(XElement element)
        {
            List<XElement> list;
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            base.Parse(element);

            list =  element.AllElements(KmlGeometry.GeometryTags).ToList();
            Geometry = KmlGeometry.CreateGeometry(list.FirstOrDefault());
        }

        /// <inheritdoc />
        protected internal override XElement ToXml()
        {
            var element = base.ToXml();
            if (Geometry is not null )
                element.Add(Geometry.ToXml());

            return element;
        }

        #endregion
    }
}
