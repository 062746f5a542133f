/*
 * Base for the random point generators: it holds the seeded Random and the options passed to
 * Configure, and routes IGeometryExporter.Export to Generate.
 */
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class FeatureGeneratorBase : IGeometryExporter
    {
        protected readonly Random random;
        protected AlignmentOptions source;

        public abstract IEnumerable<MapPoint2> Generate(ProgressCallbackOptional p0 = null);

        IEnumerable<MapPoint2> IGeometryExporter.Export(ProgressCallbackOptional progress) => Generate(progress);

        public FeatureGeneratorBase(int? a)
        {
            // A null seed falls back to the tick count, so the points differ from run to run; a
            // given seed repeats them.
            Random b = new Random(a ?? Environment.TickCount);
            random = b;
        }

        public void Configure(AlignmentOptions a)
        {
            source = a;
        }
    }
}
