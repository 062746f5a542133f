using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SoldeVik.KML;
namespace SoldeVik.TelroDor.Internal {
    /// <summary>
    /// Stores a <see href="http://code.google.com/apis/kml/documentation/kmlreference.html#gxtrack">KML gx Track geometry.</see>
    /// <para>&#160;</para>
    /// </summary>
    internal sealed class KmlTrack : Geometry2 {
        #region Constants

        /// <summary>
        /// Name of the KML altitudeMode geometry element.
        /// <para>&#160;</para>
        /// </summary>
        private const string AltitudeModeElementName = "altitudeMode";

        /// <summary>
        /// Name of the KML when geometry element.
        /// <para>&#160;</para>
        /// </summary>
        private const string WhenElementName = "when";

        /// <summary>
        /// Name of the KML coord geometry element.
        /// <para>&#160;</para>
        /// </summary>
        private const string CoordElementName = "coord";

        /// <summary>
        /// Default value for <see cref="AltitudeMode"/>.
        /// <para>&#160;</para>
        /// </summary>
        private const AltitudeMode DefaultAltitudeMode = AltitudeMode.ClampToGround;

        /// <summary>
        /// Name of this KML geometry element.
        /// <para>&#160;</para>
        /// </summary>
        internal const string TrackElementName = "Track";

        #endregion Constants

        #region Fields

        /// <summary>
        /// Stores the value of the <see cref="AltitudeMode"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private AltitudeMode altitudeMode;

        /// <summary>
        /// Stores the value of the <see cref="Whens"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private List<string> whens;

        /// <summary>
        /// Stores the value of the <see cref="Coordinates"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private List<Coordinate> coordinates;

        /// <summary>
        /// Stores the value of the <see cref="ExtendedData"/> property.
        /// <para>&#160;</para>
        /// </summary>
        private ExtendedDataContainer extendedData;

        #endregion Fields
        #region Constructors

        /// <summary>
        /// Constructor for a KML gx Track geometry.
        /// <para>&#160;</para>
        /// </summary>
        internal KmlTrack() {
            this.Whens = new List<string>();
            this.Coordinates = new List<Coordinate>();
        }

        #endregion Constructors
        #region Public properties

        /// <summary>
        /// Describes how the geometry is plotted on the terrain.
        /// <para>&#160;</para>
        /// </summary>
        public AltitudeMode AltitudeMode {
            get { return altitudeMode; }
            set { altitudeMode = value; }
        }

        /// <summary>
        /// Gets or sets the timestamps.
        /// <para>&#160;</para>
        /// </summary>
        public List<string> Whens {
            get { return whens; }
            set { whens = value; }
        }

        /// <summary>
        /// Gets or sets the coordinates.
        /// <para>&#160;</para>
        /// </summary>
        public List<Coordinate> Coordinates {
            get { return coordinates; }
            set { coordinates = value; }
        }

        /// <summary>
        /// Gets or sets the Track's extended data.
        /// <para>&#160;</para>
        /// </summary>
        public ExtendedDataContainer ExtendedData {
            get { return extendedData; }
            set { extendedData = value; }
        }

        #endregion Public Properties
        #region Inherited Public Members

        /// <summary>
        /// The geometry type to add to the KML Placemark, e.g. 'Track'.
        /// <para>&#160;</para>
        /// </summary>
        protected override string ElementName {
            get { return TrackElementName; }
        }

        /// <summary>
        /// Populates the Track within with KML data.
        /// <para>&#160;</para>
        /// </summary>
        /// 
        /// <param name="data">
        /// XML element containing the geometry data.
        /// <para>&#160;</para>
        /// </param>
        protected internal override void ReadXml(XElement data) {
            if (data == null) {
                throw ExceptionFactory.nye(StringDecoder.Decode("", 62146));
            }

            SingletonHolder1233.vcw(this, data);

            string altitudeModeString = SingletonHolder1273.vde(data, AltitudeModeElementName);
            this.AltitudeMode = my.jfy<AltitudeMode>(AltitudeModeNames.AltitudeModeNames2, altitudeModeString, AltitudeMode.ClampToGround);

            this.Whens = new List<string>();
            foreach (XElement whenElement in Enumerable.ToList(SingletonHolder1593.vfq(data, WhenElementName))) {
                string elementValue = SingletonHolder1013.vbe(whenElement);
                if(string.IsNullOrEmpty(elementValue))
                    elementValue = string.Empty;
                this.Whens.Add(SingletonHolder1883.vhw(elementValue));
            }

            List<XElement> coordinates = Enumerable.ToList(SingletonHolder1593.vfq(data, CoordElementName));
            this.Coordinates = new List<Coordinate>(coordinates.Count);
            foreach (XElement c in coordinates) {
                Coordinate newCoordinate = new Coordinate();
                string coordinateValue = SingletonHolder1013.vbe(c);
                if(string.IsNullOrEmpty(coordinateValue))
                    coordinateValue = string.Empty;
                SingletonHolder1683.vgi(newCoordinate, coordinateValue, true);
                this.Coordinates.Add(newCoordinate);
            }

            XElement extendedDataElement = SingletonHolder0943.vap(data, StringDecoder.Decode("", 59199));

            this.ExtendedData = new ExtendedDataContainer();

            if (extendedDataElement != null)
                SingletonHolder1933.vig(this.ExtendedData, extendedDataElement);
        }

        /// <summary>
        /// Returns the KML element for this element, taking into account any specified settings.
        /// <para>&#160;</para>
        /// </summary>
        protected internal override XElement WriteXml() {
            XElement trackXml = SingletonHolder1323.vdo(this);

            string altitudeMode = SingletonHolder1363.vdw(AltitudeModeNames.AltitudeModeNames2, this.AltitudeMode);

            trackXml.Add(new XElement(AltitudeModeElementName, altitudeMode));

            foreach (string timestamp in this.Whens) {
                XElement timestampXml = new XElement(WhenElementName, SingletonHolder1953.vik(timestamp, SingletonHolder241.pfb()));
                trackXml.Add(timestampXml);
            }

            foreach (Coordinate coordinates in this.Coordinates) {
                XElement coordinatesXml = new XElement(CoordElementName, SingletonHolder1713.vgo(coordinates));
                trackXml.Add(coordinatesXml);
            }

            if (this.ExtendedData != null)
                trackXml.Add(new XElement(StringDecoder.Decode("", 60203), SingletonHolder1993.vis(this.ExtendedData)));

            return trackXml;
        }

        #endregion Inherited Public Members
    }
}
