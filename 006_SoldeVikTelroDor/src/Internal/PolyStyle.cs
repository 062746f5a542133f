/*
 * Adds optional fill and outline flags for polygons to the color from ColorStyle and reads and
 * writes them inside a PolyStyle element, after the base content. Both flags default to true.
 * WriteXml always writes both as 1 or 0, with unset flags written as 1. ReadXml keeps the nullable
 * results, MergeFrom fills only unset flags from another style, and Equals compares the flags with
 * defaults substituted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    //  <PolyStyle>
    //    <!-- inherited from ColorStyle -->
    //    <fill>1</fill>           <!-- boolean -->
    //    <outline>1</outline>     <!-- boolean -->
    //  </PolyStyle>
    //
    // All point, line and polygon styles inherit from ColorStyle so all these styles may contain the <color> element.
    internal sealed class PolyStyle : ColorStyle, IEquatable<PolyStyle>
    {
        internal const string StyleElementName = "PolyStyle";


        // <fill>: Boolean value. Specifies whether to fill the polygon. Default = true.
        private const string _fillN = "fill";
        /// <summary>
        /// Used for an unset fill by both WriteXml and Equals.
        /// </summary>
        public const bool DefaultFill = true;
        /// <summary>
        /// Null means unset, which is distinct from an explicit true; MergeFrom relies on this to
        /// decide what to copy.
        /// </summary>
        private bool? _fill;

        public bool? Fill
        {
            get
            {
                return _fill;
            }
            set
            {
                _fill = value;
            }
        }


        // <outline>: Boolean value. Specifies whether to outline the polygon. Default = true.
        private const string _outlineN = "outline";
        public const bool DefaultOutline = true;
        private bool? _outline;

        public bool? Outline
        {
            get
            {
                return _outline;
            }
            set
            {
                _outline = value;
            }
        }


        public PolyStyle()
            : base()
        {
        }


        protected override string ElementName
        {
            get { return StyleElementName; }
        }


        /// <summary>
        /// Base content comes first; then both flags overwrite their fields with the results of
        /// XmlReadNullableBool, so earlier values are replaced.
        /// </summary>
        protected internal override void ReadXml(XElement xe)
        {
            if (xe == null)
            {
                throw new ArgumentNullException(LocalizeableStrings.XElementMustNotBeNull_Error);
            }

            base.ReadXml(xe);

            // <fill>
            this._fill = xe.XmlReadNullableBool(_fillN);

            // <outline>
            this._outline = xe.XmlReadNullableBool(_outlineN);
        }


        protected internal override XElement WriteXml()
        {
            XElement xe = base.WriteXml();

            // <fill>
            {
                // An unset fill resolves to true and is written as 1; the flag is written as the
                // integer 1 or 0, not as true or false.
                bool own_fill = this._fill.GetValueOrDefault(DefaultFill);
                {
                    xe.Add(new XElement(_fillN, own_fill ? 1 : 0));
                }
            }

            // <outline>
            {
                // Same rule as fill: an unset outline is written as 1.
                bool own_outline = this._outline.GetValueOrDefault(DefaultOutline);
                {
                    xe.Add(new XElement(_outlineN, own_outline ? 1 : 0));
                }
            }

            return xe;
        }


        public bool HasValues()
        {
            if (base.ColorValue == null)
                return true;

            // <fill>
            bool? fill = this._fill;
            if (!fill.HasValue)
                return true;


            // <outline>
            bool? outline = this._outline;
            return !outline.HasValue;
        }


        /// <summary>
        /// Copies color, fill and outline from s only where this style has none. Example: fill
        /// false here with fill true in s keeps false, while a null outline here takes the outline
        /// of s, even if that is also null.
        /// </summary>
        public void MergeFrom(PolyStyle s)
        {
            if (base.ColorValue == null)
            {
                base.ColorValue = s.ColorValue;
            }


            // <fill>
            {
                bool? fill = this._fill;
                if (!fill.HasValue)
                {
                    this._fill = s._fill;
                }
            }


            // <outline>
            {
                bool? outline = this._outline;
                if (!outline.HasValue)
                {
                    this._outline = s._outline;
                }
            }
        }


        /// <summary>
        /// Flags compare after defaulting, so a null fill equals true but not false.
        /// </summary>
        public bool Equals(PolyStyle s)
        {
            if (s == null)
            {
                return false;
            }

            // <fill>
            bool fill = this._fill.GetValueOrDefault(DefaultFill);

            // <outline>
            bool outline = this._outline.GetValueOrDefault(DefaultOutline);

            if (base.ColorValue != null ? !base.ColorValue.Equals(s.ColorValue) : s.ColorValue != null)
            {
                return false;
            }

            {
                // Either flag differing after defaults makes the styles unequal; color has already
                // been checked above.
                if (
                    (fill != s._fill.GetValueOrDefault(DefaultFill))
                    || (outline != s._outline.GetValueOrDefault(DefaultOutline))
                )
                {
                    return false;
                }
            }

            return true;
        }

    }
}
