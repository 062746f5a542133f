/*
 * Models a style made of up to five optional sub-styles (icon, line, label, poly, balloon) and
 * maps it to and from XML through the StyleSelector base. ReadXml lets the base read its own part
 * of the element first, then fills sub-style properties from child elements through
 * KmlReader.ReadElement. WriteXml starts from the element the base builds and appends each
 * sub-style that is set, in a fixed order.
 */
using System;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class StyleDefinition : StyleSelector
    {
        internal const string StyleTag = "Style";
        private IconStyle iconStyle;
        private LineStyle lineStyle;
        private LabelStyle labelStyle;
        private PolyStyle polyStyle;
        private BalloonStyle balloonStyle;

        /// <summary>
        /// Passes the id to the StyleSelector base; the public parameterless constructor leaves the
        /// id to the base class default.
        /// </summary>
        internal StyleDefinition(string id) : base(id)
        {
        }

        public StyleDefinition()
        {
        }

        public IconStyle IconStyle
        {
            get
            {
                return this.iconStyle;
            }
            set
            {
                this.iconStyle = value;
            }
        }

        public LineStyle LineStyle
        {
            get
            {
                return this.lineStyle;
            }
            set
            {
                this.lineStyle = value;
            }
        }

        public LabelStyle LabelStyle
        {
            get
            {
                return this.labelStyle;
            }
            set
            {
                this.labelStyle = value;
            }
        }

        public PolyStyle PolyStyle
        {
            get
            {
                return this.polyStyle;
            }
            set
            {
                this.polyStyle = value;
            }
        }

        public BalloonStyle BalloonStyle
        {
            get
            {
                return this.balloonStyle;
            }
            set
            {
                this.balloonStyle = value;
            }
        }

        protected override string ElementName
        {
            get
            {
                return StringDecoder.Decode("", 58536);
            }
        }

        /// <summary>
        /// Only four of the sub-styles are assigned here; BalloonStyle is not touched and keeps any
        /// value it already had.
        /// </summary>
        protected internal override void ReadXml(XElement element)
        {
            // A null element is rejected before the base sees it, so the caller gets
            // ArgumentNullException rather than a null dereference deeper in.
            if (element == null)
            {
                throw new ArgumentNullException(StringDecoder.Decode("", 62179));
            }
            // The base reads its shared data before any sub-style property is assigned.
            base.ReadXml(element);
            // Each call looks up one child by a decoded name, and the property takes whatever
            // ReadElement returns, replacing any earlier value.
            this.IconStyle = KmlReader.ReadElement<IconStyle>(element, StringDecoder.Decode("", 62823));
            this.LineStyle = KmlReader.ReadElement<LineStyle>(element, StringDecoder.Decode("", 62837));
            this.LabelStyle = KmlReader.ReadElement<LabelStyle>(element, StringDecoder.Decode("", 62634));
            this.PolyStyle = KmlReader.ReadElement<PolyStyle>(element, StringDecoder.Decode("", 59236));
        }

        protected internal override XElement WriteXml()
        {
            // Children are appended in the order line, icon, poly, label, balloon. A null
            // sub-style adds nothing, so a style with none set writes only the base element.
            XElement element = base.WriteXml();
            if (this.LineStyle != null)
            {
                element.Add(this.LineStyle.WriteXml());
            }
            if (this.IconStyle != null)
            {
                element.Add(this.IconStyle.WriteXml());
            }
            if (this.PolyStyle != null)
            {
                element.Add(this.PolyStyle.WriteXml());
            }
            if (this.LabelStyle != null)
            {
                element.Add(this.LabelStyle.WriteXml());
            }
            if (this.BalloonStyle != null)
            {
                element.Add(this.BalloonStyle.WriteXml());
            }
            return element;
        }
    }
}
