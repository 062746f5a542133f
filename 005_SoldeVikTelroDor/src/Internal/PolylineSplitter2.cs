/*
 * Distributes the parts of a polyline into groups, with one polyline builder per group, and hands
 * out the grouped polylines one at a time. Split computes a group index for each part, rebuilds
 * the builders and resets the cursor. NextPart then returns each group's polyline in index order
 * until it returns null. Dispose releases the index serializer once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class PolylineSplitter2 : IDisposable
    {
        private PolylineBuilderEx[] builders;
        private int nextIndex;
        private bool disposed;
        private readonly IndexSerializer indexSerializer = SingletonHolder2094.ffau(null);

        /// <summary>
        /// Splits the polyline parts into groups.
        /// </summary>
        /// <param name="polyline">The polyline.</param>
        public void Split(Polyline polyline)
        {
            if (polyline.PartCount == 0)
            {
                // A polyline with no parts still gets one builder, so NextPart returns a single
                // empty polyline.
                ResizeBuilders(polyline, 0);
            }
            else
            {
                // The list holds one group index per part, in part order, as the loop below reads
                // it.
                List<int> groups = SingletonHolder2084.ffas(indexSerializer, SingletonHolder89.fero(polyline));
                if (groups == null)
                {
                    // Without a grouping, all parts go into a single builder, which gives one
                    // output polyline.
                    ResizeBuilders(polyline, 0);
                    builders[0].AddParts(polyline.Parts);
                }
                else
                {
                    // The builder count is the highest index plus one. For groups [0, 2, 0], parts
                    // 0 and 2 go to builder 0, part 1 goes to builder 2, and builder 1 yields an
                    // empty polyline.
                    ResizeBuilders(polyline, groups.Max());
                    for (int part = 0; part < groups.Count; part++)
                    {
                        int group = groups[part];
                        ReadOnlySegmentCollection segments = polyline.Parts[part];
                        builders[group].AddPart(segments);
                    }
                }
            }
            nextIndex = 0;
        }

        private void ResizeBuilders(Polyline polyline, int lastIndex)
        {
            // Every slot gets a fresh builder, so parts from an earlier Split never carry over. Z
            // and M awareness follow the input polyline.
            Array.Resize(ref builders, lastIndex + 1);
            SpatialReference spatialReference = polyline.SpatialReference;
            bool hasZ = polyline.HasZ;
            bool hasM = polyline.HasM;
            for (int i = 0; i < builders.Length; i++)
            {
                PolylineBuilderEx builder = new PolylineBuilderEx(spatialReference);
                builder.HasZ = hasZ;
                builder.HasM = hasM;
                builders[i] = builder;
            }
        }

        /// <summary>
        /// Gets the next part geometry.
        /// </summary>
        /// <returns>The geometry, or <c>null</c> when all parts were returned.</returns>
        public Geometry NextPart()
        {
            if (nextIndex >= builders.Length)
            {
                return null;
            }
            return builders[nextIndex++].ToGeometry();
        }

        /// <summary>
        /// Releases resources.
        /// </summary>
        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            indexSerializer.Dispose();
            disposed = true;
        }
    }
}
