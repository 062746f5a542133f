using System;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class KmlOverlay : KmlFeature
    {
        #region Constants

        private const string ColorAttribute = "color";
        private const string DrawOrderElement = "drawOrder";
        private const int DefaultDrawOrder = 0;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the overlay color.
        /// </summary>
        /// <value>The overlay color.</value>
        public ColorStyle.KmlColor Color { get; set; }

        /// <summary>
        /// Gets or sets the draw order for this overlay. 
        /// </summary>
        public int DrawOrder { get; set; }

        /// <summary>
        /// Gets or sets the image of the overlay.
        /// </summary>
        public Icon Icon { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="KmlOverlay"/> class.
        /// </summary>
        protected KmlOverlay()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="KmlOverlay"/> class.
        /// </summary>
        /// <param name="feature">The <see cref="KmlFeature"/> from which the properties
        /// should be copied.</param>
        protected KmlOverlay(KmlFeature feature) : base(feature)
        { }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected internal override void Parse(XElement element)
        {
            if (element == null)
                throw new ArgumentNullException(nameof(element));

            base.Parse(element);

            string colorValue = XmlExtensions2.GetString(element, ColorAttribute);
            if (!string.IsNullOrEmpty(colorValue))
            {
                Color = new ColorStyle.KmlColor();
                Color.SetFromHexString(colorValue);
            }

            int? drawOrder = XmlExtensions2.GetInt(element, DrawOrderElement);
            DrawOrder = drawOrder ?? DefaultDrawOrder;
            Icon = XmlExtensions2.GetValue<Icon>(element, KmlLink.ElementTag);
        }

        protected internal override XElement ToXml()
        {
            var element = base.ToXml();
            if (Color != null)
                element.Add(new XElement(ColorAttribute, Color.ToKmlString()));
            element.Add(new XElement(DrawOrderElement, DrawOrder));

            if (Icon != null)
                element.Add(Icon.ToXml());
            return element;
        }

        #endregion
    }
}
