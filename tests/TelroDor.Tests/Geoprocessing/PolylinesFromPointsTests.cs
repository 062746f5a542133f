using System.Linq;
using NetTopologySuite.IO;
using SoldeVik.TelroDor.Geoprocessing.Tools.PolylinesFromPoints;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class PolylinesFromPointsTests
    {
        private static byte[] Run(IGPCancelTracker tracker)
        {
            var tool = new PolylinesFromPoints(new PolylinesFromPointsProps { UseOrder = false, XYTolerance = 0.01 }, tracker);
            foreach (var x in new[] { 0.0, 2.0, 1.0, 3.0 })
                tool.Process("{\"x\":" + x + ",\"y\":0}", new object[] { "A" });
            return tool.GetResultWKB(true);
        }

        // Points given out of order are toured into one line from end to end.
        [Fact]
        public void Unordered_points_are_joined_along_the_line()
        {
            var line = new WKBReader().Read(Run(new NeverCanceled()));

            Assert.Equal(new[] { 0.0, 1.0, 2.0, 3.0 }, line.Coordinates.Select(c => c.X));
        }

        // A cancelled run gives no line for the group (the engine hands back no reply).
        [Fact]
        public void A_cancelled_run_gives_no_line()
        {
            Assert.Null(Run(new AlwaysCanceled()));
        }
    }
}
