using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.UI.Tools.Export2Excel;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The export windows' options page: the tool window runs only while every page's Error is empty.
    public class ConversionWindowTests
    {
        [Fact]
        public void Table_to_excel_options_page_lets_the_tool_run_with_its_options_checked()
        {
            BooleanParameter Option(string name) => new BooleanParameter("Table2Excel", name);
            var page = new OptionsViewModel(Option("DomainSubtypeDescriptions"), Option("FieldAliases"), Option("ExportRelates"), Option("OpenFile"));
            page.FieldAliasesVM.Value = true;
            page.OpenFileVM.Value = true;

            Assert.Equal(string.Empty, page.Error);
        }
    }
}
