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
        public void A_folder_with_no_folder_above_it_takes_the_file_system_rules()
        {
            Assert.Same(FieldTypeProfile.FileSystem, DatastoreResolver.ResolveFromPath(System.IO.Path.GetPathRoot(System.IO.Path.GetTempPath())));
        }
    }
}
