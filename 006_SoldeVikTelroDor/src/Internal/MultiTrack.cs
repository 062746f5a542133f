/*
 * MultiTrack maps a KML MultiTrack element that holds an altitude mode, an interpolate flag and a
 * list of KmlTrack children. ReadKml parses the base part first, then the two settings with their
 * defaults, then rebuilds Tracks from each track child element. WriteKml writes the base element
 * followed by altitudeMode, interpolate and the Write output of every track, in list order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class MultiTrack : Geometry2
    {
        private const string ElementAltitudeMode = "altitudeMode";
        private const string ElementInterpolate = "interpolate";

        /// <summary>
        /// ReadKml falls back to these values when altitudeMode or interpolate yields no value.
        /// </summary>
        private const SoldeVik.KML.AltitudeMode _defaultAltitudeMode = SoldeVik.KML.AltitudeMode.ClampToGround;
        private const bool _defaultInterpolate = false;

        internal const string MultiTrackName = "MultiTrack";

        private SoldeVik.KML.AltitudeMode _AltitudeMode;
        private bool _Interpolate;
        private List<KmlTrack> _Tracks;

        internal MultiTrack()
        {
            this._Tracks = new List<KmlTrack>();
        }

        #region Properties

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

        public bool Interpolate
        {
            get
            {
                return _Interpolate;
            }
            set
            {
                _Interpolate = value;
            }
        }

        public List<KmlTrack> Tracks
        {
            get
            {
                return _Tracks;
            }
            set
            {
                _Tracks = value;
            }
        }

        #endregion Properties

        #region Geometry2 Implementation

        protected override string ElementName => MultiTrackName;

        protected internal override void ReadKml(XElement el)
        {
            if (el == null)
            {
                throw new ArgumentNullException(nameof(el));
            }

            base.ReadKml(el);

            string strAltitudeMode = el.GetString(ElementAltitudeMode);
            AltitudeMode = EnumHelper.Parse<SoldeVik.KML.AltitudeMode>(AltitudeModeNames.AltitudeModeNames2, strAltitudeMode, _defaultAltitudeMode);
            bool? bInterpolate = el.GetNullableBoolean(ElementInterpolate);
            // A null result, for example from a missing interpolate element, gives false.
            Interpolate = bInterpolate.HasValue ? bInterpolate.Value : _defaultInterpolate;
            // The track list is replaced rather than cleared, so a repeated read drops earlier
            // tracks and any list assigned through Tracks beforehand.
            this._Tracks = new List<KmlTrack>();

            // Only children named KmlTrack.TrackElementName are read. Each one goes into a new
            // KmlTrack that is added in document order.
            var elBooleanFields = el.ChildElementsByName(new List<string> { KmlTrack.TrackElementName }).ToList();
            foreach (var e in elBooleanFields)
            {
                KmlTrack t = new KmlTrack();
                t.Read(e);
                Tracks.Add(t);
            }
        }

        protected internal override XElement WriteKml()
        {
            XElement el = base.WriteKml();
            // Unlike LineString and LinearRing, altitudeMode is written even when it equals
            // ClampToGround, and interpolate is always written too.
            el.Add(new XElement(ElementAltitudeMode, EnumHelper.GetName(AltitudeModeNames.AltitudeModeNames2, AltitudeMode)));

            el.Add(new XElement(ElementInterpolate, Interpolate));

            // _Tracks is iterated directly, so it must be non-null. A list assigned through Tracks
            // is the one that gets written.
            foreach(KmlTrack track in _Tracks)
            {
                el.Add(track.Write());
            }

            return el;
        }

        #endregion Geometry2 Implementation
    }
}
