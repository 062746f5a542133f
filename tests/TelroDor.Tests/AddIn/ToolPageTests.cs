using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Tools.EliminateSlivers;
using SoldeVik.TelroDor.Tools.Identity;
using SoldeVik.TelroDor.UI.Tools.EliminateSlivers;
using SoldeVik.TelroDor.UI.Tools.Identity;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The tool windows' pages that hold a rule of their own: the page is complete only when the fields its tool needs are named.
    public class ToolPageTests
    {
        [Fact]
        public void Sliver_fields_page_requires_an_origin_field_when_slivers_are_merged_by_area()
        {
            IParameterCollection p = new EliminateSliversTool().Parameters;
            var modification = (EnumValueParameter<SliverModificationType>)p["modification_type"];
            var page = new SliverFieldsViewModel((FieldParameter)p["id_field_name"], (FieldParameter)p["origin_field_name"], modification);
            page.IdFieldEnabled = false;
            modification.Value = SliverModificationType.MERGE_BY_AREA;

            Assert.True(page.OriginFieldEnabled);
            Assert.False(page.OriginFieldCanChangeEnabled);
            Assert.False(page.Complete);
            page.OriginFieldName = "ORIGIN";
            Assert.True(page.Complete);
        }

        [Fact]
        public void Identity_fields_page_is_incomplete_while_an_enabled_id_field_is_unnamed()
        {
            IParameterCollection p = new IdentityTool().Parameters;
            var page = new IdentityFieldsViewModel((FieldParameter)p["inputIdField"], (FieldParameter)p["overlayIdField"]);
            page.SourceIdFieldEnabled = true;
            page.OverlayIdFieldEnabled = false;

            Assert.False(page.Complete);
            page.SourceIdFieldName = "SRC_ID";
            Assert.True(page.Complete);
        }
    }
}
