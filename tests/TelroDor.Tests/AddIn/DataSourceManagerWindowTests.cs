using System;
using System.IO;
using System.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.DataSourceManager;
using SoldeVik.TelroDor.UI.ViewModels.DataSourceManager;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The data source manager's window (DataSourceManagerItem, DSMToolViewModel): its Apply and OK hand the chosen data sources to the
    // tool's ExecuteApplyCommand, which refuses without a licence before it changes anything. (The layers it lists, SearchableLayer,
    // hold WPF collection views, which can't be made here; the change it applies is tested in DataSourceManagerTests.)
    // The auto-checker's repair window (AutoFixDataSourceWindow over AutoFixDataSourceVM): its options answer the question it asks.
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
        public void Auto_checker_s_window_is_answered_by_its_fix_now_and_dont_fix_options_and_closes()
        {
            var question = AutoFixDataSourceVM.FromMap(new Map());
            int closed = 0;
            question.RequestClose += (_, _) => closed++;

            question.FixNowCommand.Execute(null);
            Assert.True(question.DialogResult);
            question.DontFixCommand.Execute(null);
            Assert.False(question.DialogResult);
            Assert.Equal(2, closed);
        }
    }
}
