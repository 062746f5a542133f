/*
 * Contracts for GPX-based data. They cover XML round-tripping through XElement and a source that
 * lists feature types, attribute descriptors, records and point geometries. Point, part and
 * collection holders describe the shape of a geometry, and GpxFlags selects which attribute sets
 * are wanted.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SoldeVik.GPX;

namespace SoldeVik.TelroDor.Internal
{
	internal interface IXmlSerializable2
	{
		XElement ToXml(XNamespace? ns = null);
		void FromXml(XElement element);
	}

	/// <summary>
	/// Basic is an alias of Standard (both 1), and All is 3, the union of Standard and Extended.
	/// MatchByName is a separate bit, so All | MatchByName is 7.
	/// </summary>
	[Flags]
	internal enum GpxFlags
	{
		Standard = 1,
		Basic = Standard,
		Extended = 2,
		All = 3,
		MatchByName = 4,
	}

	internal interface IFieldFormatter<T> : IFormatter
	{
		string Format(T value);
		bool TryFormat(T value, string text);
	}

	internal interface IGpxSource
	{
		string FilePath { get; }
		string LayerName { get; }
		IEnumerable<GpxFeatureType> GetFeatureTypes();
		IEnumerable<AttributeDescriptor> GetFields(GpxFeatureType featureType, bool extended);
		IEnumerable<IGpxFeatureRecord> GetRecords(GpxFeatureType featureType);
		IEnumerable<IPoint2D> GetGeometries(GpxFeatureType featureType);
		void AddFeature(GpxFeatureBase feature);
	}

	internal enum GpxGeometryKind
	{
		Waypoint = 0,
		Route = 1,
		Track = 2,
		TrackSegment = 3,
		// the value types of an attribute (AttributeDescriptor.Type)
		String,
		Integer,
		Double,
		DateTime,
		Float,
		Unsigned,
	}

	internal interface IStringSerializable
	{
		string ToString();
		void Parse(string text);
	}

	internal interface IGpxFeatureRecord
	{
		int ObjectId { get; set; }
		IReadOnlyList<object> Values { get; }
		IReadOnlyList<AttributeDescriptor> BasicFields { get; }
		IReadOnlyList<AttributeDescriptor> ExtendedFields { get; }
	}

	internal interface IPoint2D
	{
		double X { get; }
		double Y { get; }
		double? Z { get; }
	}

	/// <summary>
	/// Unlike IPointListHolder, this holder also exposes a settable PointCount next to the point
	/// list.
	/// </summary>
	internal interface IPointCollectionHolder
	{
		IList<IPoint2D> Points { get; }
		int PointCount { get; set; }
	}

	internal interface IPointListHolder
	{
		IList<IPoint2D> Points { get; }
	}

	internal interface IPartListHolder
	{
		IList<IPart> Parts { get; }
	}

	internal interface IPart
	{
		IList<IPoint2D> Points { get; }
	}
}
