/*
 * Computes statistics of the raster pixels inside each zone feature and writes one output row per
 * zone. ZoneRasterSource builds a query from the processor options and opens a cursor over the
 * zone features. Each row goes to a ZoneRowWriter, which turns the shape into a polygon, computes
 * its pixel statistics, copies the zone id and fills each statistic field through a FieldValue
 * entry. FieldValue falls back to -999 in the field's type when there are no pixels.
 * RasterStatisticsRequest only holds raster, band and label settings.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Zonal statistics for rasters.
	/// </summary>
	sealed class ZoneRasterSource : LayerProcessorBase
	{
		private readonly FeatureQuery _options;

		/// <summary>
		/// Creates a new instance of the <see cref="ZoneRasterSource"/> class.
		/// </summary>
		public ZoneRasterSource(DataSource processorOptions, bool showProgressor) : base (processorOptions, false)
		{
			var options = QueryContextFactory.Create();
			QueryFilterBinder.WithProcessorOptions(options, processorOptions);
			QueryFieldsBinder.SetUseSelection(options, showProgressor);
			_options = options;
		}

		public Raster? Raster { get; set; }
		public Table? Table { get; set; }
		public string? ZoneIdFieldName { get; set; }
		public int ZoneIdFieldIndex { get; set; }
		/// <summary>
		/// Must be set before rows are processed, since ProcessRow reads it with the null-forgiving
		/// operator.
		/// </summary>
		public IReadOnlyList<FieldValue<int>>? ZoneEntries { get; set; }

		protected override RowCursor OpenCursor(ICancelTracker cancelTracker, out long getCount)
			=> CursorFactory.Open(_options, cancelTracker, out getCount);

		protected override RowProcessor CreateItem(RowCursor rows)
			=> new ZoneRowWriter(this);

		internal sealed class ZoneRowWriter : RowProcessor
		{
			private readonly ZoneRasterSource _owner;
			private readonly ZonePixelProcessor _processor;
			private readonly string? _zoneIdFieldName;
			private readonly int _zoneIdIndex;
			private readonly RowBuffer _rowBuffer;

			public ZoneRowWriter(ZoneRasterSource owner)
			{
				_owner = owner;
				_processor = SharedInstanceHolder267.CreateProcessor(SharedInstanceHolder273.GetSource(owner));
				// The zone id name and index are copied once here, so later changes to the owner's
				// properties do not reach an existing writer.
				_zoneIdFieldName = owner.ZoneIdFieldName;
				_zoneIdIndex = owner.ZoneIdFieldIndex;
				_rowBuffer = RowBufferFactory.Create(SharedInstanceHolder276.GetOutput(owner));
			}

			protected override string DoDescription(long count)
				=> SingletonHolder3315.cofi(InstanceHolder378.RowDescriptionFormat, count);

			protected override void ProcessRow(Row source, ICancelTracker cancelTracker)
			{
				SingletonHolder11412.ThrowIfCancellationRequested(cancelTracker);

				var geometry = InstanceHolder27111.GetShape((Feature)source);
				if (geometry is null)
					return;

				// Shapes that do not simplify to a polygon, such as points or lines, produce no
				// output row.
				var polygon = GeometryEngine.Instance.SimplifyAsFeature(geometry, true) as Polygon;
				if (polygon is null)
					return;

				IStatistics statistics = SharedInstanceHolder268.Compute(_processor, polygon);
				// Because zero-pixel zones return here, FieldValue's no-data fallback is not
				// reached from this method.
				if (SharedInstanceHolder277.GetCount(statistics) <= 0)
					return; // Ignore on no pixels

				IReadOnlyList<Field> fields = RowBufferFieldReader.GetFields(_rowBuffer);

				int sourceZoneIdIndex = InstanceHolder500.FindField(source, _zoneIdFieldName);
				// The id is copied only when the source has the named field and the output index
				// is non-negative; otherwise the buffer keeps whatever value it already holds.
				if (sourceZoneIdIndex >= 0 && _zoneIdIndex >= 0)
					InstanceHolder384.SetValue(_rowBuffer, _zoneIdIndex, RowValueReader2.GetValue(source, sourceZoneIdIndex), fields);

				foreach (var fv in _owner.ZoneEntries!)
				{
					int field = fv.Field;
					object fieldValue = fv.GetValue(statistics);
					InstanceHolder384.SetValue(_rowBuffer, field, fieldValue, fields);
				}

				// The same buffer is reused for every zone, so only the fields set above are
				// refreshed for each row.
				SharedInstanceHolder276.GetOutput(_owner).CreateRow(_rowBuffer).Dispose();
			}
		}
	}

	sealed class FieldValue<T>
	{
		private const short NoDataValue = -999;

		private readonly Func<IStatistics, object> _getValue;
		private readonly FieldType _fieldType;
		private readonly T _field;

		public FieldValue(Func<IStatistics, object> getValue, T field, FieldType fieldType)
		{
			_getValue = getValue;
			_fieldType = fieldType;
			_field = field;
		}

		public T Field => _field;

		public object GetValue(IStatistics statistics)
		{
			// For example, with no pixels an Integer field gets (int)-999 and a Double field gets
			// -999.0, while BigInteger also yields a double.
			if (statistics is not null && SharedInstanceHolder277.GetCount(statistics) > 0)
				return _getValue(statistics);

			switch (_fieldType)
			{
				case FieldType.SmallInteger:
					return NoDataValue;
				case FieldType.Integer:
					return (int)NoDataValue;
				case FieldType.Single:
					return (float)NoDataValue;
				case FieldType.Double:
					return (double)NoDataValue;
				case FieldType.BigInteger:
					return (double)NoDataValue;
				default:
					return NoDataValue;
			}
		}
	}

	sealed class RasterStatisticsRequest : SelectionSourceBase
	{
		public Raster? Raster { get; set; }
		public int BandIndex { get; set; }
		public IReadOnlyDictionary<StatisticsParameter, string>? StatisticsLabels { get; set; }
	}
}
