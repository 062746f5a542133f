using System.IO;
using System.Threading.Tasks;
using ObriNo.Licensing.Desktop.Manager;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.UI.Service.Register;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // Register (RegisterItem, which the first commit runs without a licence check): the Item opens the licence manager, the program
    // beside the Licensing library (here a stand-in that writes down what it was given), on its install-licence action; with no
    // licence manager installed LicenseManager refuses. In the collection of the other tests that run a command (one runs at a time).
    [Collection("MapView.Active")]
    public class RegisterTests
    {
        [Fact]
        public async Task Register_opens_the_licence_manager_on_its_install_action_and_is_refused_without_it()
        {
            string manager = Path.ChangeExtension(typeof(LicenseManipulator).Assembly.Location, ".exe");
            Assert.Throws<FileNotFoundException>(() => LicenseManager.Instance.Register(null));

            string output = Directory.CreateTempSubdirectory("a17-register").FullName;
            File.WriteAllText(manager, $"#!/bin/sh\necho \"$@\" > \"{output}/opened.txt\"\n");
            File.SetUnixFileMode(manager, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            try
            {
                await new RegisterItem().Execute();

                string opened = Path.Combine(output, "opened.txt");
                for (int i = 0; i < 600 && !(File.Exists(opened) && new FileInfo(opened).Length > 0); i++)
                    await Task.Delay(50);
                Assert.Equal("/action:OpenInstallLicense", File.ReadAllText(opened).Trim());
            }
            finally
            {
                File.Delete(manager);
                Directory.Delete(output, true);
            }
        }
    }
}
