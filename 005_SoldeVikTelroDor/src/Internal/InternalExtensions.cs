using System.IO;
using System.Threading.Tasks;
using ArcGIS.Desktop.Core;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.SmartCatalog;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Pastes catalog items into a folder (copies their files or folders) and drops connections on the project.
/// </summary>
internal static class InternalExtensions
{
    public static Task<bool> PasteItemAsync(ItemWrapper item, ItemWrapper destination, ICancelTracker token) => Task.Run(() =>
    {
        if (token?.IsCancellationRequested == true)
            return false;
        string target = Path.Combine(destination.Path, Path.GetFileName(item.Path));
        if (File.Exists(item.Path))
            File.Copy(item.Path, target, false);
        else if (Directory.Exists(item.Path))
            CopyDirectory(item.Path, target);
        else
            return false;
        return true;
    });

    public static Task<bool> DropFileItemAsync(ItemWrapper item, ItemWrapper destination, ICancelTracker token) => AddToProjectAsync(item, token);

    public static Task<bool> DropDatabaseItemAsync(ItemWrapper item, ItemWrapper destination, ICancelTracker token) => AddToProjectAsync(item, token);

    private static Task<bool> AddToProjectAsync(ItemWrapper item, ICancelTracker token)
    {
        if (token?.IsCancellationRequested == true || Project.Current == null)
            return Task.FromResult(false);
        return Task.FromResult(ItemFactory.Instance.Create(item.Path) is IProjectItem projectItem && Project.Current.AddItem(projectItem));
    }

    private static void CopyDirectory(string source, string target)
    {
        Directory.CreateDirectory(target);
        foreach (string file in Directory.GetFiles(source))
            File.Copy(file, Path.Combine(target, Path.GetFileName(file)), false);
        foreach (string directory in Directory.GetDirectories(source))
            CopyDirectory(directory, Path.Combine(target, Path.GetFileName(directory)));
    }
}
