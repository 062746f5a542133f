/*
 * LinearRing converts between a KML LinearRing element and an object with the same shape as the
 * line geometry. ReadKml calls the Geometry2 base first and then reads extrude, tessellate,
 * altitudeMode and the coordinate text, substituting defaults for missing values. WriteKml builds
 * on the base element and appends those children in the same order. All state lives in backing
 * fields exposed through simple properties, and Coordinates has to be set before writing.
 */
using System;
using System.Text;
using System.Xml.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class LinearRing : Geometry2, IPlacemark, IFlagged
    {
        internal const string LinearRingName = "LinearRing";

        private const string ElementExtrude = "extrude";
        private const string ElementTessellate = "tessellate";
        private const string ElementAltitudeMode = "altitudeMode";

        private const bool _defaultExtrude = false;
        private const bool _defaultTessellate = false;
        /// <summary>
        /// These are the fallbacks ReadKml uses. The altitude mode constant is also the value
        /// WriteKml treats as implied and omits.
        /// </summary>
        private const SoldeVik.KML.AltitudeMode _defaultAltitudeMode = SoldeVik.KML.AltitudeMode.ClampToGround;

        private bool _Extrude;
        private bool _Tessellate;
        private SoldeVik.KML.AltitudeMode _AltitudeMode;
        private CoordinateCollection _Coordinates;

        #region Geometry2 Implementation

        protected override string ElementName
        {
            get
            {
                return LinearRingName;
            }
        }

        protected internal override void ReadKml(XElement el)
        {
            if (el == null)
            {
                throw new ArgumentNullException(nameof(el));
            }

            // The base part of the element is parsed before the ring's own children.
            base.ReadKml(el);

            bool? bExtrude = el.GetNullableBoolean(ElementExtrude);
            // When the helper returns null, for instance with no extrude element, the flag becomes
            // false. An older value never survives a read.
            Extrude = bExtrude.HasValue ? bExtrude.Value : _defaultExtrude;
            bool? bTessellate = el.GetNullableBoolean(ElementTessellate);
            Tessellate = bTessellate.HasValue ? bTessellate.Value : _defaultTessellate;
            string strAltitudeMode = el.GetString(ElementAltitudeMode);
            // The name table AltitudeModeNames2 converts the string to the enum. ClampToGround is
            // used when no match is produced.
            AltitudeMode = EnumHelper.Parse<SoldeVik.KML.AltitudeMode>(AltitudeModeNames.AltitudeModeNames2, strAltitudeMode, _defaultAltitudeMode);
            string strCoordinates = el.GetString("coordinates");
            // Each read creates a new CoordinateCollection, so coordinates from an earlier read or
            // from the setter are replaced, not merged.
            Coordinates = new CoordinateCollection();
            Coordinates.ParseCoordinates(strCoordinates);
        }

        protected internal override XElement WriteKml()
        {
            XElement el = base.WriteKml();
            // Both flags are emitted unconditionally, including when they hold their false
            // defaults.
            el.Add(new XElement(ElementExtrude, Extrude));
            el.Add(new XElement(ElementTessellate, Tessellate));

            // Writing skips altitudeMode when it equals ClampToGround. Because ReadKml falls back
            // to that same mode, the omission and the default match.
            if (AltitudeMode != _defaultAltitudeMode)
                el.Add(new XElement(ElementAltitudeMode, EnumHelper.GetName(AltitudeModeNames.AltitudeModeNames2, AltitudeMode)));

            // Format is called on Coordinates directly, which requires a collection to have been
            // assigned by ReadKml or the setter.
            el.Add(new XElement("coordinates", Coordinates.Format()));

            return el;
        }

        #endregion Geometry2 Implementation

        #region IPlacemark / IFlagged Implementation

        public bool Extrude
        {
            get
            {
                return _Extrude;
            }
            set
            {
                _Extrude = value;
            }
        }

        public bool Tessellate
        {
            get
            {
                return _Tessellate;
            }
            set
            {
                _Tessellate = value;
            }
        }

        public SoldeVik.KML.AltitudeMode AltitudeMode
        {
            get
            {
                return _AltitudeMode;
            }
            set
            {
                _AltitudeMode = value;
            }
        }

        #endregion IPlacemark / IFlagged Implementation

        #region Properties

        public CoordinateCollection Coordinates
        {
            get
            {
                return _Coordinates;
            }
            set
            {
                _Coordinates = value;
            }
        }

        #endregion
    }
}
