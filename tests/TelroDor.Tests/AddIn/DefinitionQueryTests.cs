using System.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Toggle definition queries: behind the licence check the Item calls the monitor, which switches the active queries of the
    // active map's layers and tables off (remembering them) and back on.
    [Collection("MapView.Active")]
    public class DefinitionQueryTests
    {
        [Fact]
        public async Task Toggle_switches_the_active_queries_off_and_back_on()
        {
            var layer = new FeatureLayer { Name = "roads" };
            layer.InsertDefinitionQuery(new DefinitionQuery("wide", "LANES > 2"));
            var table = new StandaloneTable { Name = "owners" };
            table.InsertDefinitionQuery(new DefinitionQuery("recent", "YEAR > 2000"));
            var map = new Map();
            map.Layers.Add(layer);
            map.Tables.Add(table);
            var view = new MapView(map);
            MapView.Active = view;
            var monitor = new DefinitionQueryMonitor();
            var updated = new TaskCompletionSource();
            monitor.StateChanged += (_, _) => updated.TrySetResult();
            ActiveMapViewChangedEvent.Publish(new ActiveMapViewChangedEventArgs(view, null));
            await updated.Task;
            Assert.True(monitor.IsActive && monitor.IsChecked);

            await monitor.Invoke();
            Assert.Null(layer.ActiveDefinitionQuery);
            Assert.Null(table.ActiveDefinitionQuery);
            Assert.False(monitor.IsChecked);

            await monitor.Invoke();
            Assert.Equal("wide", layer.ActiveDefinitionQuery.Name);
            Assert.Equal("recent", table.ActiveDefinitionQuery.Name);
        }
    }
}
