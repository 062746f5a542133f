using System.Windows;
namespace SoldeVik.TelroDor.UI.View.EyeDropper;

/// <summary>
/// Interaction logic for ColorPickerWindow.xaml
/// </summary>
public partial class ColorPickerWindow : Window
{
    public ColorPickerWindow() => InitializeComponent();
}
