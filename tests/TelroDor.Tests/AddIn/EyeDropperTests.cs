using System.Runtime.CompilerServices;
using ArcGIS.Desktop.Framework;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Utilities;
using Xunit;

namespace TelroDor.Tests.AddIn
{
    // The eye dropper's button (declared in 005's Config.daml) shows its Item's state: checked while the screen colour picker that the
    // Item's window drives is running. Picking itself follows the mouse through the global hook and WPF windows, neither of which runs here.
    [Collection("Logger")]
    public class EyeDropperTests
    {
        [Fact]
        public void Eye_dropper_button_is_checked_while_the_colour_picker_runs()
        {
            RuntimeHelpers.RunClassConstructor(typeof(AddInStartTests).TypeHandle);
            var button = FrameworkApplication.GetPlugInWrapper("soldevik_EyeDropperButton");
            var picker = XtSingleton<ScreenColorPicker>.Instance;
            Assert.False(button.Checked);

            picker.IsActive = true;
            try
            {
                Assert.True(button.Checked);
            }
            finally
            {
                picker.IsActive = false;
            }
            Assert.False(button.Checked);
        }
    }
}
