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
    }
}
