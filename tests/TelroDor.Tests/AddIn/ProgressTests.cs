using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The progress of a tool's run as its workers report it: a range set from its start to its end by a step, each step moving the
    // host's progressor on by that step.
    public class ProgressTests
    {
        [Fact]
        public void Each_step_moves_the_progressor_on_by_the_step_from_the_start_of_the_range()
        {
            var progressor = new CancelableProgressor();
            using var tracker = new ProgressTracker(progressor);
            ICancelTracker cancelTracker = tracker;

            cancelTracker.InitCancelTracker(0L, 10L, 1L);
            cancelTracker.Step();
            cancelTracker.Step();

            Assert.Equal((10u, 2u), (progressor.Max, progressor.Value));
            Assert.Equal(2, cancelTracker.Position);
        }
    }
}
