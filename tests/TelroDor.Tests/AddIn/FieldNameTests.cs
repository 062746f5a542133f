using System.Linq;
using SoldeVik.TelroDor.Internal;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The output field names the writers give new and copied fields: a name already taken is made unique with the separator and the
    // next number, a name a workspace takes (no blank in it); and the output file names, numbered past the files a folder holds.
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

        [Fact]
        public void A_cleaned_file_name_is_numbered_past_the_files_in_the_folder()
        {
            // A file name with an invalid character is cleaned, then numbered before its extension while the folder holds that name.
            string folder = System.IO.Directory.CreateTempSubdirectory().FullName;
            try
            {
                System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "a_b.txt"), "");
                System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "a_b1.txt"), "");
                Assert.False(FileNameHelper.TryCreateUniqueFileName(folder, "a/b.txt", out string name));
                Assert.Equal("a_b2.txt", name);
            }
            finally
            {
                System.IO.Directory.Delete(folder, true);
            }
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
