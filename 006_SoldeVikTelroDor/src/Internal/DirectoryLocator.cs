/*
 * Writes a document to its source path by adding it to a new, empty collection and saving that
 * collection there. The constructor splits the path into file name and directory, then resolves
 * the companion path.
 */
using System.IO;

namespace SoldeVik.TelroDor.Internal;

internal sealed class DirectoryLocator : ResourceLocator {
    public DirectoryLocator(string sourcePath) : base(sourcePath) {
        fileName = Path.GetFileNameWithoutExtension(this.sourcePath);
        directory = Path.GetDirectoryName(this.sourcePath);
        ResolvePath();
    }

    public override void BindTo(DocumentContainer document) {
        INamedCollection output = SingletonHolder121.ovv().CreateEmpty();
        output.Add(document);
        output.Save(sourcePath);
    }
}
