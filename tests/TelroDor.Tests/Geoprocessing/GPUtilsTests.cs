using System.Linq;
using SoldeVik.TelroDor.Geoprocessing.Data;
using SoldeVik.TelroDor.Geoprocessing.Utilities;
using Xunit;

namespace TelroDor.Tests.Geoprocessing
{
    public class GPUtilsTests
    {
        // The workspace kinds are hidden strings (read as ""), so this workspace gets the geodatabase naming rules.
        private static readonly GPWorkspaceInfo Geodatabase = new GPWorkspaceInfo("", "");

        // The object id comes first; a name repeated in another case, an SQL word and a too long name are renamed.
        [Fact]
        public void Field_names_are_made_valid_for_the_workspace()
        {
            var results = GPUtils.ValidateFields(new[]
            {
                new GPField("name", "String"), new GPField("NAME", "String"), new GPField("SELECT", "Integer"),
                new GPField(new string('x', 70), "Double"), new GPField("OBJECTID", "OID")
            }, Geodatabase);

            Assert.Equal(new[] { "OBJECTID", "name", "NAME_1", "SELECT_1", new string('x', 64) }, results.Select(r => r.ValidName));
            Assert.Equal("name_1", GPUtils.GetValidFieldName(new GPField("name", "String"), new[] { new GPField("name", "String") }, Geodatabase));
        }

        // Characters a dataset name can't hold become underscores.
        [Fact]
        public void Dataset_names_lose_invalid_characters()
        {
            Assert.Equal("my_data_set", GPUtils.GetValidDatasetName("my-data set", Geodatabase));
        }

        // Without an installed licence the check refuses.
        [Fact]
        public void Without_a_licence_the_tools_are_not_licensed()
        {
            Assert.False(GPUtils.IsLicensed());
        }
    }
}
