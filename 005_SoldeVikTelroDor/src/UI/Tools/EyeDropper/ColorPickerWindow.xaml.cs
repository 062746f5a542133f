/*
 * Code-behind for the color picker window; its constructor passes the window to
 * Internal.ComponentInitializer.Initialize, which is the only setup done here.
 */
using System.Windows;
using System.Windows.Controls;
using SoldeVik.TelroDor.UI.Common;
using DropperViewModel = SoldeVik.TelroDor.UI.Tools.EyeDropper.EyeDropperViewModel;

namespace SoldeVik.TelroDor.UI.Tools.EyeDropper
{
	/// <summary>
	/// Interaction logic for ColorPickerWindow.xaml
	/// </summary>
	public partial class ColorPickerWindow : System.Windows.Window
	{
		public ColorPickerWindow() {
			Internal.ComponentInitializer.Initialize(this);
		}
	}
}
