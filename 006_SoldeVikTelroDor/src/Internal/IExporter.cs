using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
    // A source of random points: configured with the curve settings, then exported.
    internal interface IExporter
    {
        IEnumerable<Point> Export(ProgressNotifier progress = null);

        void SetContext(CurveSettings settings);
    }
}
