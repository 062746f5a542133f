using System.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.LayerProperties;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // A button hands its click to its Item's Execute (BaseCommandItem): without a licence the command does nothing.
    [Collection("MapView.Active")]
    public class CommandLicenceTests
    {
        [Fact]
        public async Task Without_a_licence_make_all_editable_leaves_the_layers_as_they_were()
        {
            var map = new Map();
            var layer = new FeatureLayer { Name = "roads" };
            map.Layers.Add(layer);
            MapView.Active = new MapView(map);
            layer.SetEditable(false);

            Assert.False(LicenseManager.IsLicensed());
            await new MakeAllEditableItem().Execute();

            Assert.False(layer.IsEditable);
            Assert.False(CancelMgr.Instance.IsExecutingCommand);
        }
    }
}
