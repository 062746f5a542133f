/*
 * Raster properties exposed as asynchronous values: size, cell size, band count, band names, pixel
 * types and geometry type.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
	internal interface IRasterInfo : INamedValue
	{
		IValueAsync<int> Width { get; }
		IValueAsync<int> Height { get; }
		IValueAsync<Tuple<double, double>> CellSize { get; }
	}

	internal interface IBandedRaster : INamedValue
	{
		IValueAsync<int> BandCount { get; }
		IValueAsync<string> BandNames { get; }
		IValueAsync<string> PixelTypes { get; }
	}

	internal interface IHasGeometryType
	{
		IValueAsync<IFieldGroup> GeometryType { get; }
	}
}
