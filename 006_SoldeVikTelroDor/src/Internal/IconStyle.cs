/*
 * Holds the optional scale, heading and icon of an icon style on top of the color inherited from
 * ColorStyle, and moves them to and from an XElement named IconStyle. ReadXml and WriteXml let the
 * base class handle its content first and then handle scale, heading and Icon, in that order.
 * Unset values stay null: WriteXml omits them, MergeFrom fills only them from another style, and
 * Equals treats unset scale and heading as the defaults 1 and 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    // <IconStyle>
    // <!-- inherited from ColorStyle -->
    // <scale>1</scale>    <!-- float -->
    // <heading>0</heading> <!-- float -->
    // </IconStyle>
    internal sealed class IconStyle : ColorStyle, IEquatable<IconStyle>
    {
        internal const string StyleElementName = "IconStyle";


        // <scale>: A floating point value that scales the icon image along its x and y axes.
        private const string _scaleN = "scale";
        /// <summary>
        /// Equals substitutes this value for an unset scale; WriteXml never writes it on its own.
        /// </summary>
        public const float DefaultScale = 1.0f;
        /// <summary>
        /// Null means the scale is unset, which MergeFrom and WriteXml both rely on.
        /// </summary>
        private float? _scale;

        public float? Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
            }
        }


        // <heading>: A floating point value that represents a counterclockwise rotation about z.
        // Default=0
        private const string _headingN = "heading";
        public const float DefaultHeading = 0f;
        private float? _heading;

        public float? Heading
        {
            get
            {
                return _heading;
            }
            set
            {
                _heading = value;
            }
        }


        // <Icon>: This element specifies the image that will be used as the icon.
        private const string _iconN = Icon.IconTag;
        /// <summary>
        /// Held by reference, so after MergeFrom two styles can share one Icon object.
        /// </summary>
        private Icon _icon;

        public Icon Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
            }
        }


        public IconStyle()
            : base()
        {
        }


        protected override string ElementName
        {
            get { return StyleElementName; }
        }


        /// <summary>
        /// Base content is read before the own children, and each child then replaces its field, so
        /// reading into a populated style overwrites rather than merges.
        /// </summary>
        protected internal override void ReadXml(XElement xe)
        {
            if (xe == null)
            {
                throw new ArgumentNullException(LocalizeableStrings.XElementMustNotBeNull_Error);
            }

            base.ReadXml(xe);

            // <scale>
            this._scale = xe.XmlReadNullableFloat(_scaleN);

            // <heading>
            this._heading = xe.XmlReadNullableFloat(_headingN);

            // <Icon>
            this._icon = xe.XmlReadChild<Icon>(_iconN);
        }


        /// <summary>
        /// Appends to the element the base produced and writes each value only when set, so an
        /// unset scale is left out rather than written as 1.
        /// </summary>
        protected internal override XElement WriteXml()
        {
            XElement xe = base.WriteXml();

            // <scale>
            {
                float? scale = this._scale;
                if (scale.HasValue)
                    xe.Add(new XElement(_scaleN, this._scale.Value));
            }

            // <heading>
            {
                float? heading = this._heading;
                if (heading.HasValue)
                    xe.Add(new XElement(_headingN, this._heading.Value));
            }

            // <Icon>
            if (this._icon != null)
            {
                // The child element comes from Icon's own WriteXml.
                xe.Add(this._icon.WriteXml());
            }

            return xe;
        }


        public bool HasValues()
        {
            if (base.ColorValue == null)
                return true;

            // <scale>
            float? scale = this._scale;
            if (!scale.HasValue)
                return true;

            // <heading>
            float? heading = this._heading;
            if (!heading.HasValue)
                return true;

            // <Icon>
            return this._icon == null;
        }


        /// <summary>
        /// Keeps every field already set here and takes only the unset ones from s; a field unset
        /// in both stays null. Example: scale null and heading 90 here, with scale 2 and heading 0
        /// in s, gives scale 2 and heading 90.
        /// </summary>
        public void MergeFrom(IconStyle s)
        {
            if (base.ColorValue == null)
            {
                base.ColorValue = s.ColorValue;
            }


            // <scale>
            {
                float? scale = this._scale;
                if (!scale.HasValue)
                {
                    this._scale = s._scale;
                }
            }


            // <heading>
            {
                float? heading = this._heading;
                if (!heading.HasValue)
                {
                    this._heading = s._heading;
                }
            }


            // <Icon>
            {
                if (this._icon == null)
                {
                    this._icon = s._icon;
                }
            }
        }


        /// <summary>
        /// Unset values are replaced by the defaults before comparing, so a style with no scale
        /// equals one with scale 1, and a null heading equals 0.
        /// </summary>
        public bool Equals(IconStyle s)
        {
            if (s == null)
            {
                return false;
            }

            // <scale>
            float scale = this._scale.GetValueOrDefault(DefaultScale);

            // <heading>
            float heading = this._heading.GetValueOrDefault(DefaultHeading);

            // A null color matches only a null color; otherwise the base color's Equals decides.
            if (base.ColorValue != null ? !base.ColorValue.Equals(s.ColorValue) : s.ColorValue != null)
            {
                return false;
            }

            if (
                !scale.Equals(s._scale.GetValueOrDefault(DefaultScale))
                || !heading.Equals(s._heading.GetValueOrDefault(DefaultHeading))
            )
            {
                return false;
            }

            // <Icon>
            Icon icon = this._icon;
            Icon s_icon = s._icon;

            // A null Icon here equals only a null Icon in s.
            if (icon != null)
            {
                return icon.Equals(s_icon);
            }

            return s_icon == null;
        }
    }
}
