/*
 * Models two KML style elements that read themselves from, and write themselves to, XElements.
 * PolyStyle keeps fill and outline as optional flags that count as true on output and in
 * comparison, and it can take its unset values from another PolyStyle. Style groups optional
 * sub-styles and writes only those that are set, after whatever the base class writes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Xml.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolyStyle : ColorStyle, IEquatable<PolyStyle>
    {
        internal const string ElementTag = "PolyStyle";

        private const string FillElement = "fill";

        private const string OutlineElement = "outline";

        public const bool FillDefault = true;

        public const bool OutlineDefault = true;

        public PolyStyle()
        {
        }

        /// <summary>
        /// Null means the flag was not set; ToXml and Equals both treat null as true.
        /// </summary>
        public bool? Fill { get; set; }

        public bool? Outline { get; set; }

        protected override string Tag
        {
            get
            {
                return "PolyStyle";
            }
        }

        /// <summary>
        /// Reads the base ColorStyle values first, then the fill and outline children.
        /// </summary>
        protected internal override void Parse(XElement element)
        {
            if (element is null)
            {
                throw new ArgumentNullException("Trying to dynamically cast a null XElement");
            }

            base.Parse(element);
            this.Fill = XmlExtensions2.GetBool(element, "fill");
            this.Outline = XmlExtensions2.GetBool(element, "outline");
        }

        protected internal override XElement ToXml()
        {
            XElement element = base.ToXml();
            bool a_cond;
            // Null flags are written as 1, so the output always carries explicit fill and outline
            // elements holding 1 or 0.
            a_cond = this.Fill ?? true;
            element.Add(new XElement("fill", a_cond ? 1 : 0));
            a_cond = this.Outline ?? true;
            element.Add(new XElement("outline", a_cond ? 1 : 0));
            return element;
        }

        /// <summary>
        /// Returns true as soon as any one of Color, Fill or Outline is unset; only a style with
        /// all three set returns false.
        /// </summary>
        public bool IsDefault()
        {
            if (this.Color is null)
            {
                return true;
            }

            if (!this.Fill.HasValue)
            {
                return true;
            }

            return !this.Outline.HasValue;
        }

        /// <summary>
        /// Copies each of Color, Fill and Outline from source only where this style has none, so
        /// values already set win; source must not be null, since it is read without a check.
        /// </summary>
        public void MergeFrom(PolyStyle source)
        {
            if (this.Color is null)
            {
                this.Color = source.Color;
            }

            if (!this.Fill.HasValue)
            {
                this.Fill = source.Fill;
            }

            if (!this.Outline.HasValue)
            {
                this.Outline = source.Outline;
            }
        }

        /// <summary>
        /// Unset flags compare as true, so Fill null equals Fill true but not Fill false; Color
        /// must be null on both sides or equal by its own Equals.
        /// </summary>
        public bool Equals(PolyStyle other)
        {
            if (other is null)
            {
                return false;
            }

            bool fill = this.Fill.GetValueOrDefault(true);
            bool outline = this.Outline.GetValueOrDefault(true);
            if (this.Color is not null)
            {
                if (!this.Color.Equals(other.Color))
                {
                    return false;
                }
            }
            else if (other.Color is not null)
            {
                return false;
            }

            return fill == other.Fill.GetValueOrDefault(true) && outline == other.Outline.GetValueOrDefault(true);
        }
    }
    internal sealed class Style : StyleSelector
    {
        internal const string ElementTag = "Style";

        /// <summary>
        /// Backing field of the IconStyle property.
        /// </summary>
        private KmlIconStyle lineStyle;

        /// <summary>
        /// Backing field of the LineStyle property.
        /// </summary>
        private KmlLineStyle iconStyle;

        private KmlLabelStyle labelStyle;

        private PolyStyle polyStyle;

        private BalloonStyle balloonStyle;

        internal Style(string id) : base(id)
        {
        }

        public Style()
        {
        }

        public KmlIconStyle IconStyle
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

        public KmlLineStyle LineStyle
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

        public KmlLabelStyle LabelStyle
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

        protected override string Tag
        {
            get
            {
                return "Style";
            }
        }

        /// <summary>
        /// Reads the base selector data, then the icon, line, label and poly sub-styles by their
        /// element names.
        /// </summary>
        protected internal override void Parse(XElement element)
        {
            if (element is null)
            {
                throw new ArgumentNullException("Trying to dynamically cast a null XElement");
            }

            base.Parse(element);
            this.IconStyle = XmlExtensions2.GetValue<KmlIconStyle>(element, "IconStyle");
            this.LineStyle = XmlExtensions2.GetValue<KmlLineStyle>(element, "LineStyle");
            this.LabelStyle = XmlExtensions2.GetValue<KmlLabelStyle>(element, "LabelStyle");
            this.PolyStyle = XmlExtensions2.GetValue<PolyStyle>(element, "PolyStyle");
        }

        /// <summary>
        /// Appends each set sub-style after the base content in the order icon, line, label, poly,
        /// balloon; null ones are left out.
        /// </summary>
        protected internal override XElement ToXml()
        {
            XElement element = base.ToXml();
            if (this.IconStyle is not null)
            {
                element.Add(this.IconStyle.ToXml());
            }

            if (this.LineStyle is not null)
            {
                element.Add(this.LineStyle.ToXml());
            }

            if (this.LabelStyle is not null)
            {
                element.Add(this.LabelStyle.ToXml());
            }

            if (this.PolyStyle is not null)
            {
                element.Add(this.PolyStyle.ToXml());
            }

            if (this.BalloonStyle is not null)
            {
                element.Add(this.BalloonStyle.ToXml());
            }

            return element;
        }
    }
}
