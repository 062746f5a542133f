/*
 * Cuts each feature row's geometry down to the part lying outside a verification geometry.
 * CreateItem picks the row processor: with no geometry, the base processor is used unchanged;
 * otherwise a GeometryEnumerator copies the geometry and Distance from this cursor when it is
 * built, so Distance must be set before items are created.
 */
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed partial class GeometryBufferCursor : FeatureQueryCursor
	{
		private readonly Geometry m_tolGeometry;
		private double fTolerance;
		private Unit fUnits;

		public GeometryBufferCursor(FeatureSource featClasses, bool verifyFeatures, Geometry verificationExtent, QueryFilter queryFilter)
			: base(featClasses, verifyFeatures, false, queryFilter)
		{
			m_tolGeometry = verificationExtent;
		}

		public double Distance
		{
			get => fTolerance;
			set => fTolerance = value;
		}

		public Unit DistanceUnit
		{
			get => fUnits;
			set => fUnits = value;
		}

		protected override LayerProcessorBase.RowProcessor CreateItem(RowCursor featureCursor)
		{
			// A null verification geometry means no clipping, so rows pass through the base
			// processor.
			return m_tolGeometry == null
				? base.CreateItem(featureCursor)
				: new GeometryEnumerator(this);
		}

		private partial class GeometryEnumerator : FeatureQueryCursor.RowProcessor
		{
			private readonly SpatialReference m_spatialRef;
			private readonly SpatialReference _3DRef;
			private readonly SpatialReference _4DRef;
			private readonly SpatialReference m_mCoordSysToUse;
			private readonly Geometry m_verificationGeometry;

			public GeometryEnumerator(GeometryBufferCursor owner)
				: base(owner)
			{
				m_spatialRef = SpatialReference;
				// A derived reference is built only when a spatial reference exists and Distance
				// is positive; otherwise the source reference is kept.
				m_mCoordSysToUse = m_spatialRef != null && owner.Distance > 0d ? CreateSpatialReferenceWith4Precision(m_spatialRef, owner.Distance) : m_spatialRef;
				m_verificationGeometry = owner.m_tolGeometry;
			}

			/// <summary>
			/// The part of a feature outside the cursor's geometry; none where nothing is left.
			/// </summary>
			protected override Geometry TransformGeometry(Geometry geometry)
			{
				Geometry rest = GeometryEngine.Instance.Difference(geometry, m_verificationGeometry);
				// A feature lying wholly inside the verification geometry leaves an empty
				// difference and yields null.
				return rest == null || rest.IsEmpty ? null : rest;
			}

			private static SpatialReference CreateSpatialReferenceWith4Precision(SpatialReference spatialRef, double tolerance)
			{
				var builder = new SpatialReferenceBuilder(spatialRef);
				builder.XYTolerance = tolerance;
				SpatialReference spatialReference = builder.ToSpatialReference();
				return spatialReference;
			}
		}
	}
}
