using System.IO;
using System.Windows;
using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// The content of a file picked for a raster field (null when none is picked).
/// </summary>
internal static class SharedHolder474
{
    public static object ddjd(Window owner)
    {
        var dialog = new OpenFileDialog();
        return dialog.ShowDialog(owner) == true ? new MemoryStream(File.ReadAllBytes(dialog.FileName)) : null;
    }
}
