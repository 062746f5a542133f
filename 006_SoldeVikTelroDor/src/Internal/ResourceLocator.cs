/*
 * Base for locators: it stores the source path, and subclasses set fileName and directory and then
 * call ResolvePath. That call creates the directory and builds a path from it and the file name
 * plus a decoded suffix.
 */
using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal abstract class ResourceLocator {
    protected readonly string sourcePath;
    protected string fileName;
    protected string directory;
    private string resolvedPath;

    public abstract void BindTo(DocumentContainer document);

    public ResourceLocator(string sourcePath) {
        this.sourcePath = sourcePath;
    }

    protected void ResolvePath() {
        if (!Directory.Exists(directory))
            Directory.CreateDirectory(directory);
        resolvedPath = Path.Combine(directory, string.Concat(fileName, StringDecoder.Decode("", 57950)));
    }

    /// <summary>
    /// Creates a directory at the resolved path whenever none exists, so the returned path exists
    /// as a directory.
    /// </summary>
    public string GetResolvedPath() {
        if (!Directory.Exists(resolvedPath))
            Directory.CreateDirectory(resolvedPath);
        return resolvedPath;
    }
}
