/*
 * Collects polygon-type geometries, normalising each input as it is added and widening a running
 * extent. Envelopes are converted, and envelopes and polygons that fail a check are simplified
 * with SimplifyAsFeature. When the base class filters its items, the accumulator first receives
 * the extent and then the inputs, and it yields polygons one by one. Clear resets the extent, and
 * OnClear resets the accumulator.
 */
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class GeometryProcessor : GeometryCollectionBase<ArcGIS.Core.Geometry.Geometry>
    {
        private readonly GeometryAccumulator2 accumulator;
        /// <summary>
        /// Starts with no spatial reference and is widened by every geometry passed to Add.
        /// </summary>
        private readonly ArcGIS.Core.Geometry.EnvelopeBuilderEx extentBuilder = new ArcGIS.Core.Geometry.EnvelopeBuilderEx((ArcGIS.Core.Geometry.SpatialReference)null);

        public GeometryProcessor(GeometryQuery a)
        {
            this.accumulator = InstanceHolder0015.Invoke();
            InstanceHolder0025.Invoke(this.accumulator, a);
        }

        protected override ArcGIS.Core.Geometry.GeometryType GeometryType => ArcGIS.Core.Geometry.GeometryType.Polygon;

        public override void Add(ArcGIS.Core.Geometry.Geometry a)
        {
            ArcGIS.Core.Geometry.GeometryType sourceType = InstanceHolder33711.Invoke(a);
            if (sourceType == ArcGIS.Core.Geometry.GeometryType.Envelope)
            {
                a = SingletonHolder4133.Invoke(InstanceHolder26211.dtqk(), a, InstanceHolder39111.duai(InstanceHolder28411.Invoke(a)), true, false);
            }

            // sourceType was read before the envelope was replaced, so a converted envelope still
            // goes through this check.
            if (sourceType == ArcGIS.Core.Geometry.GeometryType.Envelope || sourceType == ArcGIS.Core.Geometry.GeometryType.Polygon)
            {
                if (!InstanceHolder27511.Invoke(InstanceHolder26211.dtqk(), a, false))
                    a = (ArcGIS.Core.Geometry.Geometry)ArcGIS.Core.Geometry.GeometryEngine.Instance.SimplifyAsFeature(a, true);
            }

            InstanceHolder0035.Invoke(this.extentBuilder, InstanceHolder27711.Invoke(a));

            base.Add(a);
        }

        /// <summary>
        /// As an iterator, this body runs only when the caller enumerates. The extent must reach
        /// the accumulator before the inputs, and polygons are then pulled until it returns null.
        /// </summary>
        protected override IEnumerable<ArcGIS.Core.Geometry.Geometry> ApplyFilter(IEnumerable<ArcGIS.Core.Geometry.Geometry> a)
        {
            InstanceHolder0065.Invoke(this.accumulator, InstanceHolder26711.Invoke(this.extentBuilder));
            if (!InstanceHolder0075.Invoke(this.accumulator, a))
                yield break;

            ArcGIS.Core.Geometry.Polygon polygon;
            while ((polygon = InstanceHolder0085.Invoke(this.accumulator)) != null)
            {
                yield return polygon;
            }
        }

        public override void Clear()
        {
            InstanceHolder37111.Invoke(this.extentBuilder);

            base.Clear();
        }

        protected override void OnClear()
        {
            InstanceHolder0055.Invoke(this.accumulator);

            base.OnClear();
        }
    }
}
