using System;
using System.IO;
using ArcGIS.Core.CIM;

namespace SoldeVik.TelroDor.Internal {
    internal static class PathSanitizer {
        /// <summary>
        /// Returns null or empty input unchanged; otherwise removes every occurrence of two fixed
        /// substrings, in that order, and trims surrounding whitespace from the result.
        /// </summary>
        internal static string Normalize(string a) {
            // The flag is 0 for null or empty input and 1 otherwise, and only 0 takes the early
            // return.
            int b;
            if (string.IsNullOrEmpty(a))
                b = 0;
            else
                b = 1;
            if (b == 0)
                return a;
            // Each Replace works on the output of the previous one, so text left joined by the
            // first removal can still be matched by the second.
            return a.Replace(StringResourceDecoder.Decrypt("", 59294), String.Empty).Replace(StringResourceDecoder.Decrypt("", 60672), String.Empty).Trim();
        }
        /// <summary>
        /// Returns null or empty input unchanged; otherwise formats the name first, so all later
        /// removals see the formatted text, not the caller's raw string.
        /// </summary>
        internal static string Sanitize(string a) {
            if (string.IsNullOrEmpty(a))
                return a;
            a = NameFormatter.Format(a);
            // The seven removals below run only when the formatted name contains at least one of
            // these two markers; names without either skip the whole block.
            if (a.Contains(StringResourceDecoder.Decrypt("", 61153)) || a.Contains(StringResourceDecoder.Decrypt("", 62793))) {
                a = a.Replace(StringResourceDecoder.Decrypt("", 60338), String.Empty);
                a = a.Replace(StringResourceDecoder.Decrypt("", 58810), String.Empty);
                a = a.Replace(StringResourceDecoder.Decrypt("", 61976), String.Empty);
                a = a.Replace(StringResourceDecoder.Decrypt("", 58002), String.Empty);
                a = a.Replace(StringResourceDecoder.Decrypt("", 63217), String.Empty);
                a = a.Replace(StringResourceDecoder.Decrypt("", 61240), String.Empty);
                a = a.Replace(StringResourceDecoder.Decrypt("", 58853), String.Empty);
            }
            // These five removals apply to every non-empty name, whether or not the conditional
            // block ran, and the final Trim drops whitespace the removals leave at either end.
            a = a.Replace(StringResourceDecoder.Decrypt("", 58284), String.Empty);
            a = a.Replace(StringResourceDecoder.Decrypt("", 61932), String.Empty);
            a = a.Replace(StringResourceDecoder.Decrypt("", 59697), String.Empty);
            a = a.Replace(StringResourceDecoder.Decrypt("", 60542), String.Empty);
            a = a.Replace(StringResourceDecoder.Decrypt("", 58364), String.Empty);
            a = a.Trim();
            return a;
        }
    }
}
namespace SoldeVik.TelroDor.Internal {
    /// <summary>
    /// Base for the two exporters: each subclass constructor sets SourceFile and OutputFile, Apply
    /// renders symbol images into OutputFile, and Attach writes the finished document.
    /// </summary>
    internal abstract class ExportItemBase : ISymbolEditor, IDisposable {
        /// <summary>
        /// Composite format with one placeholder, so "roads" yields "roads_files".
        /// </summary>
        internal const string FilesFolderFormat = "{0}_files";
        private string filesFolderName;
        private FileReference sourceFile;
        private FileReference outputFile;
        public abstract void Attach(IKmlDocument document);
        protected string FilesFolderName {
            get {
                return filesFolderName;
            }
            private set {
                filesFolderName = value;
            }
        }
        protected FileReference SourceFile {
            get {
                return sourceFile;
            }
            set {
                sourceFile = value;
            }
        }
        /// <summary>
        /// The interface's Library is the same folder that Apply writes images into.
        /// </summary>
        FileReference ISymbolEditor.Library => OutputFile;
        public FileReference OutputFile {
            get {
                return outputFile;
            }
            protected set {
                outputFile = value;
            }
        }
        /// <summary>
        /// FilesFolderName keeps the last path segment, extension included, so "C:\out\roads.kml"
        /// gives "roads.kml", while a path ending in a separator gives an empty name and throws.
        /// </summary>
        internal ExportItemBase(string path) {
            if (path == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58747));
            if (path.Length == 0)
                throw new ArgumentException(StringResourceDecoder.Decrypt("", 58764), StringResourceDecoder.Decrypt("", 58747));
            FilesFolderName = Path.GetFileName(path);
            if (string.IsNullOrEmpty(FilesFolderName))
                throw new ArgumentException(StringResourceDecoder.Decrypt("", 61363), StringResourceDecoder.Decrypt("", 58747));
        }
        /// <summary>
        /// Creates the output folder on first use, then leaves rendering and writing the image file
        /// at target.FullPath to the renderer and returns its result.
        /// </summary>
        public virtual SymbolRenderer.Result Apply(SymbolRenderer renderer, CIMSymbol symbol, FileReference.ItemTarget target) {
            if (renderer == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 57834));
            if (symbol == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 57388));
            if (target == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58265));
            // Exists is cached, so after EnsureCreated later calls skip the disk check.
            if (!OutputFile.Exists)
                OutputFile.EnsureCreated();
            return renderer.ExportSymbolImage(symbol, target.FullPath);
        }
        /// <summary>
        /// The base holds nothing to release; DocumentExporter overrides this to remove its working
        /// folders.
        /// </summary>
        public virtual void Dispose() {
        }
        /// <summary>
        /// Only builds the path of an item inside OutputFile; no file or folder is created here.
        /// </summary>
        public FileReference.ItemTarget GetState(string name) {
            if (name == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 62278));
            if (name.Length == 0)
                throw new ArgumentException(StringResourceDecoder.Decrypt("", 62102), StringResourceDecoder.Decrypt("", 62278));
            return new FileReference.ItemTarget(OutputFile, name);
        }
    }
}
namespace SoldeVik.TelroDor.Internal {
    internal sealed class PackageExporter : ExportItemBase {
        /// <summary>
        /// Writes directly beside the given path: SourceFile is the containing folder and
        /// OutputFile a subfolder named from the file's base name.
        /// </summary>
        internal PackageExporter(string path) : base(path) {
            string folder = Path.GetDirectoryName(path);
            // A bare file name such as "roads.kml" has no directory part and is rejected.
            if (string.IsNullOrEmpty(folder))
                throw new ArgumentException(StringResourceDecoder.Decrypt("", 59260), StringResourceDecoder.Decrypt("", 60234));
            SourceFile = new FileReference(folder);
            string baseName = Path.GetFileNameWithoutExtension(path);
            string filesFolder = string.Format(StringResourceDecoder.Decrypt("", 63650), baseName);
            string filesPath = Path.Combine(SourceFile.FullPath, filesFolder);
            OutputFile = new FileReference(filesPath);
        }
        public override void Attach(IKmlDocument document) {
            if (document == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58106));
            // Combines the containing folder with the original file name, so for
            // "C:\out\roads.kml" the document is saved back to "C:\out\roads.kml".
            document.SaveTo(Path.Combine(SourceFile.FullPath, FilesFolderName));
        }
    }
}
namespace SoldeVik.TelroDor.Internal {
    internal sealed class DocumentExporter : ExportItemBase {
        private const string DocName = "doc";
        private const string DocFilesName = "doc_files";
        private readonly string archivePath;
        /// <summary>
        /// Stages everything in a randomly named folder next to the archive, with OutputFile as a
        /// subfolder of it, and packs the result into archivePath in Attach.
        /// </summary>
        internal DocumentExporter(string path) : base(path) {
            string folder = Path.GetDirectoryName(path);
            if (string.IsNullOrEmpty(folder))
                throw new ArgumentException(StringResourceDecoder.Decrypt("", 57589), StringResourceDecoder.Decrypt("", 60677));
            archivePath = path;
            // GetRandomFileName only returns a name and creates nothing on disk; the folder is
            // created in Attach or, for the subfolder, in Apply.
            SourceFile = new FileReference(Path.Combine(folder, Path.GetRandomFileName()));
            OutputFile = new FileReference(Path.Combine(SourceFile.FullPath, StringResourceDecoder.Decrypt("", 59023)));
        }
        public override void Attach(IKmlDocument document) {
            if (document == null)
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 63494));
            // The staging folder may still be missing if no symbol was exported, because Apply
            // only creates OutputFile.
            if (!SourceFile.Exists)
                SourceFile.EnsureCreated();
            string docFileName = string.Concat(StringResourceDecoder.Decrypt("", 62697), StringResourceDecoder.Decrypt("", 59305));
            string docPath = Path.Combine(SourceFile.FullPath, docFileName);
            document.SaveTo(docPath);
            // The writer gets the staging root, and the document is added before the image folder;
            // the folder is added only if it exists, so an export without images packs just the
            // document.
            using (ArchiveWriterBase writer = WriterFactory.CreateWriter(archivePath, SourceFile.FullPath)) {
                writer.AddFile(docPath);
                if (OutputFile.Exists)
                    writer.AddDirectory(OutputFile.FullPath);
            }
        }
        /// <summary>
        /// ClearReadOnly deletes each folder recursively; the inner OutputFile goes first, and
        /// deleting SourceFile then removes the rest of the staging tree.
        /// </summary>
        public override void Dispose() {
            if (OutputFile != null)
                OutputFile.ClearReadOnly();
            if (SourceFile != null)
                SourceFile.ClearReadOnly();
        }
    }
}
namespace SoldeVik.TelroDor.Internal {
    internal static class ExporterFactory {
        /// <summary>
        /// The extension is compared without regard to case; a match selects the archive exporter,
        /// and any other extension, or none, selects PackageExporter.
        /// </summary>
        internal static ISymbolEditor Create(string path) {
            if (string.Equals(Path.GetExtension(path), StringResourceDecoder.Decrypt("", 57389), StringComparison.OrdinalIgnoreCase))
                return new DocumentExporter(path);
            return new PackageExporter(path);
        }
    }
}
namespace SoldeVik.TelroDor.Internal {
    /// <summary>
    /// Wraps a directory path and caches whether it exists.
    /// </summary>
    internal sealed class FileReference {
        /// <summary>
        /// Null until the first Exists read or EnsureCreated; after that, changes made on disk by
        /// other code are not seen.
        /// </summary>
        private bool? exists;
        private string fullPath;
        private string fileName;
        internal string FullPath {
            get {
                return fullPath;
            }
            private set {
                fullPath = value;
            }
        }
        internal string FileName {
            get {
                return fileName;
            }
            private set {
                fileName = value;
            }
        }
        internal FileReference(string path) {
            // Empty paths raise ArgumentNullException as well, not ArgumentException.
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 61221));
            // FileName is the last segment, for example "img" for "C:\stage\img".
            string name = Path.GetFileName(path);
            FullPath = path;
            FileName = name;
            exists = null;
        }
        internal bool Exists {
            get {
                if (!exists.HasValue)
                    exists = Directory.Exists(FullPath);
                return exists.Value;
            }
        }
        /// <summary>
        /// CreateDirectory also creates missing parent folders and does nothing if the folder is
        /// already present, so the cache can be set to true unconditionally.
        /// </summary>
        internal void EnsureCreated() {
            Directory.CreateDirectory(FullPath);
            exists = true;
        }
        /// <summary>
        /// Despite the name, this deletes the directory and everything in it; any exception from
        /// the delete is swallowed, so the folder may be left behind without the caller knowing.
        /// </summary>
        public void ClearReadOnly() {
            if (Exists) {
                try {
                    Directory.Delete(FullPath, true);
                } catch (Exception) {
                }
            }
        }
        /// <summary>
        /// Location of one exported item, given both as an absolute path and relative to the parent
        /// folder's parent.
        /// </summary>
        internal class ItemTarget {
            private string name;
            private string fullPath;
            private string folder;
            internal string Name {
                get {
                    return name;
                }
                private set {
                    name = value;
                }
            }
            internal string FullPath {
                get {
                    return fullPath;
                }
                private set {
                    fullPath = value;
                }
            }
            internal string Folder {
                get {
                    return folder;
                }
                private set {
                    folder = value;
                }
            }
            /// <summary>
            /// For parent "C:\stage\img" and name "a.png": FullPath is "C:\stage\img\a.png" and
            /// Folder is "img\a.png".
            /// </summary>
            internal ItemTarget(FileReference parent, string name) {
                if (parent == null)
                    throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58041));
                if (string.IsNullOrEmpty(name))
                    throw new ArgumentNullException(StringResourceDecoder.Decrypt("", 58172));
                Name = name;
                FullPath = Path.Combine(parent.FullPath, name);
                Folder = Path.Combine(parent.FileName, name);
            }
        }
    }
}
namespace SoldeVik.TelroDor.Internal {
    /// <summary>
    /// Holds export settings; Format is set only as a side effect of ExportName.
    /// </summary>
    internal sealed class ExportOptions2 {
        private string exportName;
        private KmlGeometryKind format;
        private KmlExportSettings options;
        private AltitudeOptions layout;
        private PlacementOptions resolution;
        private TimeOptions destination;
        public string ExportName {
            get {
                return exportName;
            }
            set {
                // Setting a name that differs only in letter case is ignored, so neither the
                // stored casing nor Format changes.
                if (string.Equals(exportName, value, StringComparison.OrdinalIgnoreCase))
                    return;
                exportName = value;
                // A matching extension, compared without regard to case, switches Format to KMZ;
                // no branch here switches it back, so a later name with another extension keeps
                // KMZ.
                if (string.Equals(Path.GetExtension(exportName), StringResourceDecoder.Decrypt("", 59413), StringComparison.OrdinalIgnoreCase))
                    Format = KmlGeometryKind.KMZ;
            }
        }
        public KmlGeometryKind Format {
            get {
                return format;
            }
            private set {
                format = value;
            }
        }
        public KmlExportSettings Options {
            get {
                return options;
            }
            set {
                options = value;
            }
        }
        public AltitudeOptions Layout {
            get {
                return layout;
            }
            set {
                layout = value;
            }
        }
        public PlacementOptions Resolution {
            get {
                return resolution;
            }
            set {
                resolution = value;
            }
        }
        public TimeOptions Destination {
            get {
                return destination;
            }
            set {
                destination = value;
            }
        }
        public ExportOptions2() {
        }
    }
}
