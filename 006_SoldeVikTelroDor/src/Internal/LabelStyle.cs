/*
 * Adds an optional label scale to the color inherited from ColorStyle and reads and writes it
 * inside a LabelStyle element, after the base content. An unset scale stays null: WriteXml leaves
 * it out, MergeFrom takes it from the other style, and Equals counts it as 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
    // <LabelStyle>
    // <!-- inherited from ColorStyle -->
    // <scale>1</scale> <!-- float -->
    // </LabelStyle>
    internal sealed class LabelStyle : ColorStyle, IEquatable<LabelStyle>
    {
        internal const string StyleElementName = "LabelStyle";


        // <scale>: Resizes the label. Default=1
        private const string _scaleN = "scale";
        public const float DefaultScale = 1.0f;
        /// <summary>
        /// Null keeps the scale unset. Equals then uses DefaultScale, and WriteXml writes nothing.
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


        public LabelStyle()
            : base()
        {
        }


        protected override string ElementName
        {
            get { return StyleElementName; }
        }


        /// <summary>
        /// Calls the base first, then overwrites the scale with whatever XmlReadNullableFloat
        /// returns.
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
        }


        protected internal override XElement WriteXml()
        {
            XElement xe = base.WriteXml();

            // <scale>
            {
                float? scale = this._scale;
                // Left out when unset, so reading the output back still gives an unset scale
                // rather than 1.
                if (scale.HasValue)
                    xe.Add(new XElement(_scaleN, this._scale.Value));
            }

            return xe;

        }


        public bool HasValues()
        {
            if (base.ColorValue == null)
                return true;

            // <scale>
            float? scale = this._scale;
            return !scale.HasValue;
        }




        /// <summary>
        /// Only a color or scale that is unset here is taken from s; values already set are kept.
        /// </summary>
        public void MergeFrom(LabelStyle s)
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
        }



        /// <summary>
        /// Unset scales compare as 1, so null and 1.0 are equal, and the colors must be equal or
        /// both null.
        /// </summary>
        public bool Equals(LabelStyle s)
        {
            if (s == null)
            {
                return false;
            }

            // <scale>
            float scale = this._scale.GetValueOrDefault(DefaultScale);

            if (base.ColorValue != null ? !base.ColorValue.Equals(s.ColorValue) : s.ColorValue != null)
            {
                return false;
            }

            return scale.Equals(s._scale.GetValueOrDefault(DefaultScale));
        }
    }
}
