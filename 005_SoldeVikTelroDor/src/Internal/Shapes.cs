/*
 * Enums and contracts for geometry work: extension kinds, output formats, shape and filter bits,
 * negative error codes, geometry kinds and an extent of unsigned bounds. It also defines an
 * exporter that takes alignment options and yields points, with an optional progress callback.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
	internal interface ISymbolHolder
	{
		Envelope2 Symbol { get; }
	}

	/// <summary>
	/// ZMExtension is 3, the sum of ZExtension (1) and MExtension (2).
	/// </summary>
	internal enum ExtensionKind
	{
		NoExtension = 0,
		ZExtension = 1,
		MExtension = 2,
		ZMExtension = 3,
	}

	internal enum OutputFormatKind
	{
		Binary = 0,
		Text = 1,
		Xml = 2,
	}

	/// <summary>
	/// Shape kinds use bits 1 to 16, and HasZ, HasM, HasId and Curves use higher bits, so a
	/// polyline with Z is 4 | 32 = 36.
	/// </summary>
	internal enum FlagKind2
	{
		Point = 1,
		Multipoint = 2,
		Polyline = 4,
		Polygon = 8,
		MultiPatch = 16,
		HasZ = 32,
		HasM = 64,
		HasId = 128,
		Curves = 256,
	}

	internal struct Extent2
	{
		public uint XMin;
		public uint YMin;
		public uint XMax;
		public uint YMax;
	}

	internal interface IGeometryExporter
	{
		void Configure(AlignmentOptions options);
		IEnumerable<MapPoint2> Export(ProgressCallbackOptional? progress = null);
	}

	internal enum SortOrderKind
	{
		Ascending = 0,
		Descending = 1,
	}

	internal enum CompressionKind
	{
		None = 0,
		Fastest = 1,
		Optimal = 2,
	}

	/// <summary>
	/// Every code is negative, running from -1 to -18.
	/// </summary>
	internal enum ErrorCode
	{
		InvalidArgument = -1,
		InvalidFormat = -2,
		OutOfMemory = -3,
		ReadError = -4,
		WriteError = -5,
		InvalidGeometry = -6,
		TooBigGeometry = -7,
		NotSupported = -8,
		Cancelled = -9,
		Unknown = -10,
		TableEmpty = -11,
		NotAFeatureLayer = -12,
		TooSmallGeometry = -13,
		NoGeometry = -14,
		NotAPolygon = -15,
		BaseGeometryEmpty = -16,
		GeometryNotProjectable = -17,
		NoFeatures = -18,
	}

	internal enum SeekOrigin
	{
		Begin = 1,
		End = 2,
	}

	internal enum FilterFlags
	{
		Points = 1,
		Multipoints = 2,
		Polylines = 4,
		Polygons = 8,
		MultiPatches = 16,
		Selected = 32,
		Visible = 64,
		Editable = 128,
		Empty = 256,
	}

	internal enum ByteOrderKind
	{
		Clockwise = 0,
		CounterClockwise = 1,
	}

	internal enum GeometryKind
	{
		Null = 0,
		Point = 1,
		Multipoint = 2,
		GeometryBag = 3,
		Polyline = 4,
		Polygon = 5,
		Envelope = 6,
		MultiPatch = 7,
	}
}
