/*
 * Wraps ArcGIS rows and features in private record classes exposed as IBaseRecord or
 * IShapedRecord. ToTypedRow picks the wrapper by the exact interface requested, and both wrappers
 * share RowItemBase, which holds the wrapped row.
 */
using System;
using ArcGIS.Core.Data;
using SoldeVik.TelroDor.Objects.Geometry;


namespace SoldeVik.TelroDor.Internal
{
	internal static class RowExtensions
	{
		public static IShapedRecord WrapFeature(this Feature feature)
		{
			return new FeatureItem(feature) ;
		}

		/// <summary>
		/// Only T equal to exactly IShapedRecord or IBaseRecord is accepted; any other type,
		/// including other interfaces derived from IBaseRecord, throws ArgumentException.
		/// Requesting IShapedRecord for a row that is not a Feature fails at the Feature cast.
		/// </summary>
		public static T ToTypedRow<T>(this Row row) where T : IBaseRecord
		{
			var t = typeof(T) ;
			if (t == typeof(IShapedRecord))
				return (T)(object)new FeatureItem((Feature)(object)row) ;

			if (t == typeof(IBaseRecord))
				return (T)(object)new RowItem(row) ;
			
			throw new ArgumentException($"Unsupported interface {typeof(T)}");
		}

		#region Items

		private sealed class FeatureItem : RowItemBase<Feature>, IShapedRecord, IBaseRecord, IEntity
		{
			private readonly IValueAsync<IGeometry> _shape ;

			public FeatureItem(Feature feature) : base(feature)
			{
				// The deferred shape resolves to a new GeometryRecord built from default values
				// only.
				_shape = DeferredFactory.Create<IGeometry>(() => TaskExtensions.ToTask<IGeometry>(new GeometryRecord()), false) ;
			}

			public IValueAsync<IGeometry> Shape => _shape ;
		}

		#endregion

		#region Single value geometries

		/// <summary>
		/// Every field keeps its initial value: empty, GeometryType.Null, no Z or M, zero
		/// PartCount, and null extent and spatial reference.
		/// </summary>
		internal class GeometryRecord : IGeometry, IEntity
		{
			private readonly IEnvelope _extent ;
			private readonly ISpatialReference _spatialReference ;
			private readonly bool _isEmpty = true ;
			private readonly GeometryType _geometryType = GeometryType.Null ;
			private readonly bool _hasZ ;
			private readonly bool _hasM ;
			private readonly int _dimension ;

			public IEnvelope Extent => _extent ;
			public ISpatialReference SpatialRef => _spatialReference ;
			public bool IsEmpty => _isEmpty ;
			public GeometryType GeometryType => _geometryType ;
			public bool HasZ => _hasZ ;
			public bool IsMeasured => _hasM ;
			public int PartCount => _dimension ;
		}

		#endregion

		private abstract class RowItemBase<T> : IBaseRecord, IEntity, IRowHolder<T> where T : ArcGIS.Core.Data.Row
		{
			private readonly T _row ;

			protected RowItemBase(T row)
			{
				_row = row ;
			}

			public T Row => _row ;
		}

		private sealed class RowItem : RowItemBase<ArcGIS.Core.Data.Row>
		{
			public RowItem(ArcGIS.Core.Data.Row row) : base(row) {}
		}
	}
}
