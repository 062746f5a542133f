/*
 * Abstract feature base that adds a color, a draw order and an icon, each read and written after
 * the shared feature content.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class Overlay : KmlFeature
    {
        private const string ColorProperty = "color";

        private const string DrawOrderProperty = "drawOrder";

        private const int MinDrawOrderIndex = 0;

        private ColorStyle.Color _color;

        private int _drawOrder;

        private Icon _icon;

        protected Overlay() : base()
        {}

        protected Overlay(KmlFeature source) : base(source)
        {}

        public ColorStyle.Color Color
        {
            get => _color;
            set => _color = value;
        }

        public int DrawOrder
        {
            get => _drawOrder;
            set => _drawOrder = value;
        }

        public Icon Icon
        {
            get => _icon;
            set => _icon = value;
        }

        protected internal override void ReadXml(XElement source)
        {
            if (source is null == true)
                throw new InvalidOperationException("Kein xml angegeben");

            base.ReadXml(source);
            string kmlName = source.GetElementValue(ColorProperty);

            if (!kmlName.IsNullOrEmpty())
            {
                // A new Color is created and filled in place by ParseHex; when the color element
                // is absent or empty, Color keeps whatever value it already had.
                Color = new ColorStyle.Color();
                Color.ParseHex(kmlName);
            }

            int? drawOrder = source.GetNullableIntValue(DrawOrderProperty);
            // When GetNullableIntValue yields null, DrawOrder becomes 0.
            DrawOrder = drawOrder.GetValueOrDefault();

            Icon = source.FirstChildElement<Icon>();
        }

        protected internal override XElement WriteXml()
        {
            var xml = base.WriteXml();
            // Color is written only when set, matching ReadXml, which sets it only when a color
            // value is present.
            if (Color != null)
                xml.Add(new XElement(@ColorProperty, Color.ToHexString()));
            // Draw order is always written, so a source without one comes back out as drawOrder 0.
            xml.Add(new XElement(@DrawOrderProperty, (object)DrawOrder));

            // Icon must be set before writing; a null Icon throws here.
            xml.Add(Icon.ToXml());

            return xml;
        }

    }
}
