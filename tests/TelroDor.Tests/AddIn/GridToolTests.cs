using System;
using System.Linq;
using ArcGIS.Core.Data.Raster;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The grid tools' computation on rasters held by the SDK stand-in.
    public class GridToolTests
    {
        private sealed class Tracker : ICancelTracker
        {
            public bool IsCancellationRequested { get; set; }
            public string Message { get; set; }
            public int MaxRange { get; set; }
            public int Position { get; private set; }
            public void InitCancelTracker(long min, long max, long step) { }
            public void SetPosition(long position) => Position = (int)position;
            public void Step() => Position++;
            public void SetMessage(string message) => Message = message;
            public void ThrowIfCancellationRequested() { if (IsCancellationRequested) throw new OperationCanceledException(); }
        }

        // A 5 x 5 grid of zeros with a peak of 10 in the middle cell (row 0 on top).
        private static Raster Peak()
        {
            var raster = new Raster(5, 5, 1);
            var block = raster.CreatePixelBlock(5, 5);
            var values = (object[,])block.GetPixelData(0, false);
            for (int c = 0; c < 5; c++)
                for (int r = 0; r < 5; r++)
                    values[c, r] = c == 2 && r == 2 ? 10f : 0f;
            raster.Write(0, 0, block);
            return raster;
        }

        [Fact]
        public void Grid_to_contours_traces_a_closed_line_half_way_up_a_peak()
        {
            var contours = new ContourBuilder(Peak(), 0, 0, 5);
            contours.Build(new Tracker());

            Assert.Equal(10, contours.MaxValue);
            var (level, lines) = contours.Levels.Single(l => l.Item2.Count > 0);
            Assert.Equal(5, level);
            var ring = Assert.Single(lines);
            Assert.Equal(ring.First(), ring.Last());
            Assert.Equal(5, ring.Count);
            Assert.All(ring, p => Assert.Equal(0.5, Math.Abs(p.X - 2) + Math.Abs(p.Y - 2), 3));
        }

        [Fact]
        public void Grid_to_contours_refuses_an_interval_that_is_not_positive()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new ContourBuilder(Peak(), 0, 0, 0).Build(new Tracker()));
        }
    }
}
