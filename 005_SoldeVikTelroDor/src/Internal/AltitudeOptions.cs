/*
 * Holds one set of altitude choices as plain get/set properties with no validation or change
 * events, so any value assigned is kept as is. Reading code gets the field defaults below until
 * something assigns otherwise.
 */
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AltitudeOptions
    {
        /// <summary>
        /// Starts at the enum's zero value until assigned.
        /// </summary>
        private KmlAltitudeType altitudeType;

        private string altitudeField;

        private double altitudeValue = 0D;

        private double offsetInMeters = 0D;

        /// <summary>
        /// Defaults to 1, unlike the other numeric settings, which default to 0.
        /// </summary>
        private double exaggeration = 1D;

        /// <summary>
        /// Null until assigned, so readers of AltitudeUnit must cope with no unit being set.
        /// </summary>
        private Unit altitudeUnit = null;

        private bool extrude = false;

        /// <summary>
        /// Starts at the enum's zero value until assigned, separate from AltitudeType.
        /// </summary>
        private SoldeVik.KML.AltitudeMode altitudeMode;

        public KmlAltitudeType AltitudeType
        {
            get { return altitudeType; }
            set { altitudeType = value; }
        }

        public string AltitudeField
        {
            get { return altitudeField; }
            set { altitudeField = value; }
        }

        public double AltitudeValue
        {
            get { return altitudeValue; }
            set { altitudeValue = value; }
        }

        public double OffsetInMeters
        {
            get { return offsetInMeters; }
            set { offsetInMeters = value; }
        }

        public double Exaggeration
        {
            get { return exaggeration; }
            set { exaggeration = value; }
        }

        public Unit AltitudeUnit
        {
            get { return altitudeUnit; }
            set { altitudeUnit = value; }
        }

        public bool Extrude
        {
            get { return extrude; }
            set { extrude = value; }
        }

        public SoldeVik.KML.AltitudeMode AltitudeMode
        {
            get { return altitudeMode; }
            set { altitudeMode = value; }
        }
    }
}
