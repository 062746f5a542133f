using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using SoldeVik.TelroDor.UI.ViewModels;
using SoldeVik.TelroDor.UI.ViewModels.DataSourceManager;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The data source manager's window (DataSourceManagerItem, DSMToolViewModel): its Apply and OK hand the chosen data sources to the
    // tool's ExecuteApplyCommand, which refuses without a licence before it changes anything. (The layers it lists, SearchableLayer,
    // hold WPF collection views, which can't be made here; the change it applies is tested in DataSourceManagerTests.)
    public class DataSourceManagerWindowTests
    {
        [Fact]
        public async Task Without_a_licence_the_window_s_apply_is_refused()
        {
            Assert.False(LicenseManager.IsLicensed());

            await Assert.ThrowsAsync<InvalidDataException>(() =>
                new DataSourceManagerTool().ExecuteApplyCommand(Array.Empty<Tuple<SearchableLayer, SearchMode?>>()));
        }

        [Fact]
        public void The_recent_schemes_keep_the_three_newest()
        {
            // The window's load and save of a scheme add it to its recent schemes, which keep three.
            var recents = new DSMRecentsVM();
            foreach (var name in new[] { "a", "b", "c", "d" })
                recents.Add(new DataSourceItem { Name = name, Value = "/schemes/" + name + ".xml" });

            Assert.Equal(new[] { "d", "c", "b" }, recents.Items.Select(item => item.Name));
        }
    }
}
