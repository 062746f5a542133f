using System.Linq;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The output field names the writers give new and copied fields: a name already taken is made unique with the separator and the
    // next number, a name a workspace takes (no blank in it).
    public class FieldNameTests
    {
        [Fact]
        public void A_taken_name_is_numbered_after_the_separator()
        {
            Assert.Equal("NAME_1", FieldNameValidator.MakeUniqueName("NAME", new[] { "NAME" }));
            Assert.Equal("NAME_2", FieldNameValidator.MakeUniqueName("NAME", new[] { "NAME", "NAME_1" }));
        }

        [Fact]
        public void A_geodatabase_field_name_loses_the_characters_its_workspace_refuses_and_keeps_the_rest()
        {
            var fields = new[] { "ROAD-NAME", "WIDTH [m]", "A#B" }.Select(name => new SoldeVik.TelroDor.Tools.ModifyTable.FieldDescriptorEx { Name = name }).ToList();

            var names = FieldNameValidator.Validate(fields, FieldTypeProfile.FileGDB).Select(v => v.ValidFieldName);

            Assert.Equal(new[] { "ROADNAME", "WIDTHm", "AB" }, names);
        }

        [Fact]
        public void A_geodatabase_field_name_starting_with_a_digit_or_underscore_is_prefixed_and_one_holding_them_later_is_not()
        {
            var fields = new[] { "1ST", "_ID", "LANE2" }.Select(name => new SoldeVik.TelroDor.Tools.ModifyTable.FieldDescriptorEx { Name = name }).ToList();

            var names = FieldNameValidator.Validate(fields, FieldTypeProfile.FileGDB).Select(v => v.ValidFieldName);

            Assert.Equal(new[] { "Field1ST", "Field_ID", "LANE2" }, names);
        }
    }
}
