/*
 * Adds an optional line width in pixels to the color from ColorStyle and reads and writes it
 * inside a LineStyle element, after the base content. The width is always written, as 1 when
 * unset, and Equals also counts an unset width as 1. MergeFrom copies the other style's width only
 * when this one has none.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    // <LineStyle>
    // <!-- inherited from ColorStyle -->
    // <width>1</width> <!-- float -->
    // </LineStyle>
    internal sealed class LineStyle : ColorStyle, IEquatable<LineStyle>
    {
        internal const string StyleElementName = "LineStyle";


        // <width>: A floating point value that indicates the width of the line in pixels
        // Default=1
        private const string _widthN = "width";
        public const float DefaultWidth = 1.0f;
        /// <summary>
        /// Null means unset; MergeFrom fills it, and WriteXml and Equals read it as 1.
        /// </summary>
        private float? _width;

        public float? Width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
            }
        }


        public LineStyle()
            : base()
        {
        }


        protected override string ElementName
        {
            get { return StyleElementName; }
        }


        /// <summary>
        /// Base content first; then the width field is overwritten by the read result.
        /// </summary>
        protected internal override void ReadXml(XElement xe)
        {
            if (xe == null)
            {
                throw new ArgumentNullException(LocalizeableStrings.XElementMustNotBeNull_Error);
            }

            base.ReadXml(xe);

            // <width>
            this._width = xe.XmlReadNullableFloat(_widthN);
        }


        protected internal override XElement WriteXml()
        {
            XElement xe = base.WriteXml();

            // <width>
            float width = this._width.GetValueOrDefault(DefaultWidth);
            // Written even when unset, as the default, so reading the output back gives width 1
            // instead of null. InvariantCulture keeps a period as the decimal separator, giving
            // 2.5 rather than 2,5.
            xe.Add(new XElement(_widthN, width.ToString(CultureInfo.InvariantCulture)));

            return xe;

        }


        public bool HasValues()
        {
            if (base.ColorValue == null)
                return true;

            // <width>
            float? width = this._width;
            return !width.HasValue;
        }




        /// <summary>
        /// Keeps a width already set and takes color and width from s only where they are missing.
        /// </summary>
        public void MergeFrom(LineStyle s)
        {
            if (base.ColorValue == null)
            {
                base.ColorValue = s.ColorValue;
            }


            // <width>
            {
                float? width = this._width;
                if (!width.HasValue)
                {
                    this._width = s._width;
                }
            }
        }



        /// <summary>
        /// A null width equals width 1, and the colors must be equal or both null.
        /// </summary>
        public bool Equals(LineStyle s)
        {
            if (s == null)
            {
                return false;
            }

            // <width>
            float width = this._width.GetValueOrDefault(DefaultWidth);

            if (base.ColorValue != null ? !base.ColorValue.Equals(s.ColorValue) : s.ColorValue != null)
            {
                return false;
            }

            return width.Equals(s._width.GetValueOrDefault(DefaultWidth));
        }
    }
}
