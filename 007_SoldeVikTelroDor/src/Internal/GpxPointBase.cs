/*
 * Holds the position, timing, accuracy and descriptive fields shared by point elements and moves
 * them between three forms: typed properties, a flat positional Values array and an XElement.
 * ToXml builds on the base element, writes latitude and longitude as attributes and each set
 * optional field as a child. ReadXml reverses this and fills every field from the element.
 * FIX_TYPE_NAMES is the single place where FixType becomes text and back, so the Values and XML
 * paths agree.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace SoldeVik.TelroDor.Internal
{
	internal abstract class GpxPointBase : GpxElementBase, GpxPoint
	{
		public GpxPointBase( GpxWriteContext gpx ) : base( gpx ) { }

		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double? Elevation { get; set; }
		public DateTime? Time { get; set; }
		public double? MagneticVariation { get; set; }
		public double? GeoidHeight { get; set; }
        public string Name2 { get; set; }
        public FixType? FixType { get; set; }
		public int? Satellites { get; set; }
		public double? Hdop { get; set; }
		public double? Vdop { get; set; }
		public double? Pdop { get; set; }
		public double? AgeOfDgpsData { get; set; }
		public int? DgpsStationId { get; set; }
		/// <summary>
		/// Maps each fix type to its text form and back through ReverseLookup. Any FixType member
		/// added later needs an entry here, or the indexer in the Values getter and in ToXml throws
		/// KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<FixType, string> FIX_TYPE_NAMES = new Dictionary<FixType, string>() {
			[Internal.FixType.None] = "none",
			[Internal.FixType.TwoDimensional] = "2d",
			[Internal.FixType.ThreeDimensional] = "3d",
			[Internal.FixType.DGPS] = "dgps",
			[Internal.FixType.PPS] = "pps",
		};

        #region Values
        /// <summary>
        /// Positions are fixed: 0–3 are the text fields, 4 is Time, 5 is Elevation, 6–7 are the
        /// variation and geoid height, 8–9 are Source and Type, 10 is the fix-type text, and 11–16
        /// are the satellite and precision fields. Reordering the Adds breaks the setter, which
        /// reads by the same indices.
        /// </summary>
        public override object[] Values
		{
			get
			{
				var eqc = new List<object>();
                eqc.Add( Name );
                eqc.Add( Description );
                eqc.Add( Comment );
                eqc.Add( Name2 );
				eqc.Add( Time );
				eqc.Add( Elevation );
				eqc.Add( MagneticVariation );
				eqc.Add( GeoidHeight );
                eqc.Add( Source );
                eqc.Add( Type );
                eqc.Add( FixType == null ? (string)null : FIX_TYPE_NAMES[FixType.Value] );
                eqc.Add( Satellites );
				eqc.Add( Hdop );
				eqc.Add( Vdop );
				eqc.Add( Pdop );
				eqc.Add( AgeOfDgpsData );
				eqc.Add( DgpsStationId );
                var xl = Extensions;
                // Extensions are appended as strings after index 16, so they never shift the fixed
                // slots. The setter does not read them back.
                if( xl != null && xl.Count > 0 ) eqc.AddRange( xl.Select( _ => _?.ToString() ) );
                return eqc.ToArray();
			}
			set
			{
				var vLen = value.Length;
				// Rebuilds the full current array only to get its length, and that length includes
				// extensions. With two extensions, cLen is 19, so a 17-element input skips indices
				// 0–5 but can still fill 6–16.
				var cLen = Values.Length;
				object e;

				if( vLen >= cLen )
				{
					e = value[0];
					// A null entry leaves its property unchanged. Text fields take ToString of
					// whatever object is given.
					if( e != null ) Name = e.ToString();
					e = value[1];
					if( e != null ) Description = e.ToString();
					e = value[2];
					if( e != null ) Comment = e.ToString();
					e = value[3];
					if( e != null ) Name2 = e.ToString();
					// Conversion failures are swallowed and the property keeps its old value.
					// Convert parses strings with the current culture, so "1.5" and "1,5" can
					// parse differently depending on the machine.
					try
					{
						e = value[4];
						if( e != null ) Time = Convert.ToDateTime( e );
					}
					catch { }
					try
					{
						e = value[5];
						if( e != null ) Elevation = Convert.ToDouble( e );
					}
					catch { }
				}
                // A second gate on length: an array shorter than TotalCount stops here, so only
                // the first six slots can have been applied.
                if( value.Length < TotalCount ) return;
				try
				{
					e = value[6];
					if( e != null ) MagneticVariation = Convert.ToDouble( e );
				}
				catch { }
				try
				{
					e = value[7];
					if( e != null ) GeoidHeight = Convert.ToDouble( e );
				}
				catch { }
                e = value[8];
                if( e != null ) Source = e.ToString();
                e = value[9];
                if( e != null ) Type = e.ToString();
                e = value[10];
                if( e != null )
                {
                    var fx = e.ToString();
                    // An empty string clears the fix type. Other text goes through the same table
                    // the getter uses, so "3d" round-trips to ThreeDimensional.
                    FixType = string.IsNullOrEmpty( fx ) ? (FixType?)null : XmlExtensions.ReverseLookup( fx, FIX_TYPE_NAMES, Internal.FixType.None );
                }
				try
				{
					e = value[11];
					// Convert.ToInt32 rounds a fractional number to the nearest even integer, so
					// 7.5 becomes 8 and 6.5 becomes 6.
					if( e != null ) Satellites = Convert.ToInt32( e );
				}
				catch { }
				try
				{
					e = value[12];
					if( e != null ) Hdop = Convert.ToDouble( e );
				}
				catch { }
				try
				{
					e = value[13];
					if( e != null ) Vdop = Convert.ToDouble( e );
				}
				catch { }
				try
				{
					e = value[14];
					if( e != null ) Pdop = Convert.ToDouble( e );
				}
				catch { }
				try
				{
					e = value[15];
					if( e != null ) AgeOfDgpsData = Convert.ToDouble( e );
				}
				catch { }
				try
				{
					e = value[16];
					if( e != null ) DgpsStationId = Convert.ToInt32( e );
				}
				catch { }
            }
        }
        #endregion
        #region XML
        public override XElement ToXml( XNamespace ns = null )
		{
			XElement wpt = base.ToXml( ns );
            // Latitude and longitude are always written, even when zero. LINQ to XML formats
            // doubles culture-invariantly, which matches the InvariantCulture parse in ReadXml.
            wpt.Add( new XAttribute( ElementNames.LatitudeName, Latitude ) );
            wpt.Add( new XAttribute( ElementNames.LongitudeName, Longitude ) );
			if( Elevation != null ) wpt.Add( new XElement( ns + ElementNames.ElevationName, Elevation.Value ) );
			// The time is formatted as it stands and "Z" is appended. No time-zone conversion
			// happens here, whatever the DateTime Kind is.
			if( Time != null ) wpt.Add( new XElement( ns + ElementNames.TimeName, Time.Value.ToString( StringDecryptor.DecryptString( "", 60784 ) ) + "Z" ) );
            if( MagneticVariation != null ) wpt.Add( new XElement( ns + ElementNames.MagneticVariationName, MagneticVariation.Value ) );
			if( GeoidHeight != null ) wpt.Add( new XElement( ns + ElementNames.GeoidHeightName, GeoidHeight.Value ) );
			if( !string.IsNullOrEmpty( Name ) ) wpt.Add( new XElement( ns + XmlNames.DefaultName, Name ) );
			if( !string.IsNullOrEmpty( Comment ) ) wpt.Add( new XElement( ns + XmlNames.TertiaryName, Comment ) );
			if( !string.IsNullOrEmpty( Description ) ) wpt.Add( new XElement( ns + XmlNames.SecondaryName, Description ) );
			if( !string.IsNullOrEmpty( Source ) ) wpt.Add( new XElement( ns + XmlNames.QuaternaryName, Source ) );
            // The order of these Adds sets the child order in the output. Base children go between
            // Source and Name2.
            WriteChildren( wpt, ns );
            if( !string.IsNullOrEmpty( Name2 ) ) wpt.Add( new XElement( ns + ElementNames.NameName, Name2 ) );
            if( !string.IsNullOrEmpty( Type ) ) wpt.Add( new XElement( ns + XmlNames.QuinaryName, Type ) );
            if( FixType != null ) wpt.Add( new XElement( ns + ElementNames.FixTypeName, FIX_TYPE_NAMES[FixType.Value] ) );
			if( Satellites != null ) wpt.Add( new XElement( ns + ElementNames.SatellitesName, Satellites.Value ) );
			if( Hdop != null ) wpt.Add( new XElement( ns + ElementNames.HdopName, Hdop.Value ) );
			if( Vdop != null ) wpt.Add( new XElement( ns + ElementNames.VdopName, Vdop.Value ) );
            if( Pdop != null ) wpt.Add( new XElement( ns + ElementNames.PdopName, Pdop.Value ) );
            if( AgeOfDgpsData != null ) wpt.Add( new XElement( ns + ElementNames.AgeOfDgpsDataName, AgeOfDgpsData.Value ) );
			if( DgpsStationId != null ) wpt.Add( new XElement( ns + ElementNames.DgpsStationIdName, DgpsStationId.Value ) );
			ReadValues( wpt );
			return wpt;
		}

        /// <param name="el"><inheritdoc/></param>
        public override void ReadXml( XElement el )
		{
			// A null element or one with a different element name leaves the point untouched.
			if( el == null ) return;
			if( !ElementQuery.IsElement( el, ElementName ) ) return;
			base.ReadXml( el );
			// Latitude and longitude are required: a missing attribute throws
			// NullReferenceException and bad text throws FormatException. Unlike the Values
			// setter, these errors are not caught.
			Latitude = double.Parse( el.Attribute( ElementNames.LatitudeName ).Value, CultureInfo.InvariantCulture );
			Longitude = double.Parse( el.Attribute( ElementNames.LongitudeName ).Value, CultureInfo.InvariantCulture );
			Elevation = el.DoubleValueOrNull( ElementNames.ElevationName );
			Time = el.DateTimeValueOrNull( ElementNames.TimeName );
			MagneticVariation = el.DoubleValueOrNull( ElementNames.MagneticVariationName );
			GeoidHeight = el.DoubleValueOrNull( ElementNames.GeoidHeightName );
			// Missing text children become empty strings, not null, and ToXml skips empty strings
			// when writing.
			Name = el.StringValueOrEmpty( XmlNames.DefaultName );
			Comment = el.StringValueOrEmpty( XmlNames.TertiaryName );
			Description = el.StringValueOrEmpty( XmlNames.SecondaryName );
			Source = el.StringValueOrEmpty( XmlNames.QuaternaryName );
            ReadChildren( el );
            Name2 = el.StringValueOrEmpty( ElementNames.NameName );
            Type = el.StringValueOrEmpty( XmlNames.QuinaryName );
            var fx = el.StringValueOrEmpty( ElementNames.FixTypeName );
            // A missing fix-type child yields null, so a point without one stays without one after
            // a round trip.
            FixType = string.IsNullOrEmpty( fx ) ? (FixType?)null : XmlExtensions.ReverseLookup( fx, FIX_TYPE_NAMES, Internal.FixType.None );
            Satellites = el.IntValueOrNull( ElementNames.SatellitesName );
			Hdop = el.DoubleValueOrNull( ElementNames.HdopName );
			Vdop = el.DoubleValueOrNull( ElementNames.VdopName );
            Pdop = el.DoubleValueOrNull( ElementNames.PdopName );
            AgeOfDgpsData = el.DoubleValueOrNull( ElementNames.AgeOfDgpsDataName );
			DgpsStationId = el.IntValueOrNull( ElementNames.DgpsStationIdName );
			WriteValues( el );
        }
		#endregion

		/// <summary>
		/// Element and attribute names are shared by ToXml and ReadXml, so each field is written
		/// and read under the same name.
		/// </summary>
		public static class ElementNames
		{
			public static readonly string LatitudeName = StringDecryptor.DecryptString( "", 63352 );
			public static readonly string LongitudeName = StringDecryptor.DecryptString( "", 58346 );
			public static readonly string ElevationName = StringDecryptor.DecryptString( "", 58146 );
			public static readonly string TimeName = StringDecryptor.DecryptString( "", 60843 );
			public static readonly string MagneticVariationName = StringDecryptor.DecryptString( "", 61291 );
			public static readonly string GeoidHeightName = StringDecryptor.DecryptString( "", 58256 );
			public static readonly string NameName = StringDecryptor.DecryptString( "", 60668 );
			public static readonly string FixTypeName = StringDecryptor.DecryptString( "", 62196 );
			public static readonly string SatellitesName = StringDecryptor.DecryptString( "", 60603 );
			public static readonly string HdopName = StringDecryptor.DecryptString( "", 58136 );
			public static readonly string VdopName = StringDecryptor.DecryptString( "", 61481 );
			public static readonly string PdopName = StringDecryptor.DecryptString( "", 60710 );
			public static readonly string AgeOfDgpsDataName = StringDecryptor.DecryptString( "", 62947 );
			public static readonly string DgpsStationIdName = StringDecryptor.DecryptString( "", 62642 );
		}
    }
}
