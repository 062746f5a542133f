/*
 * Writes files and folder trees into a zip output through one of two writers that WriterFactory
 * picks. ArchiveWriterBase keeps the disposed flag and checks that a source path exists before a
 * subclass writes it. ZipArchiveWriter stores single files at the root of a ZipArchive.
 * PackageArchiveWriter builds a System.IO.Packaging package in a temporary file next to the output
 * and copies it onto the output path when disposed. Callers create a writer, call AddFile or
 * AddDirectory any number of times, then Dispose, which is the step that finishes the output file.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;

namespace SoldeVik.TelroDor.Internal
{
    internal abstract class ArchiveWriterBase : IDisposable
    {
        internal const string ZipExtension = ".zip";
        
        private bool disposed;
        /// <summary>
        /// The setter is private, so subclasses can only read the flag, and they read it before
        /// calling base.Dispose, which is what sets it.
        /// </summary>
        protected bool IsDisposed
        {
            get { return this.disposed; }
            private set { this.disposed = value; }
        }

        /// <summary>
        /// Checks the disposed state first, then existence, and throws a message-less
        /// ArgumentException for a missing folder; overrides call this before writing, so nothing
        /// is added for a bad path.
        /// </summary>
        public virtual void AddDirectory(string sourceFolder)
        {
            this.ThrowIfDisposed();
            if (!Directory.Exists(sourceFolder))
            {
                throw new ArgumentException();
            }
        }

        public virtual void AddFile(string sourcePath)
        {
            this.ThrowIfDisposed();
            if (!File.Exists(sourcePath))
            {
                throw new ArgumentException();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Only flips the flag; subclass overrides do their cleanup first and call this last, so a
        /// second Dispose call finds the flag set and skips that cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.IsDisposed) this.IsDisposed = true;
        }

        private void ThrowIfDisposed()
        {
            // Uses the runtime type name, so the message names the concrete writer, for example
            // PackageArchiveWriter.
            if (this.IsDisposed) throw new ObjectDisposedException(this.GetType().Name);
        }
    }

    internal sealed class PackageArchiveWriter : ArchiveWriterBase
    {
        private readonly string tempPackagePath;
        private readonly string outputPath;
        private readonly Package package;
        /// <summary>
        /// The output path must include a folder: "out.zip" alone gives an empty directory name and
        /// throws, while "C:\data\out.zip" gives a temporary package at "C:\data\" plus a
        /// 32-hex-digit GUID.
        /// </summary>
        public PackageArchiveWriter(string outputZip)
        {
            if (string.IsNullOrEmpty(outputZip))
            {
                throw new ArgumentNullException(nameof(outputZip));
            }
            var outputFolder = Path.GetDirectoryName(outputZip);
            if (string.IsNullOrEmpty(outputFolder))
            {
                throw new ArgumentException(@"Output zip does not specify shapefile base name", nameof(outputZip));
            }
            this.outputPath = outputZip;
            this.tempPackagePath = System.Guid.NewGuid().ToString("N");
            this.tempPackagePath = Path.Combine(outputFolder, System.Guid.NewGuid().ToString("N"));
            // OpenOrCreate on a fresh GUID name creates a new package file that stays open until
            // Dispose.
            this.package = Package.Open(tempPackagePath, FileMode.OpenOrCreate);
        }

        /// <summary>
        /// The package is closed only when disposing, so its contents are written before the
        /// temporary file is copied over the output (overwrite true) and deleted; errors from the
        /// copy or delete are caught so Dispose still reaches base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!base.IsDisposed)
            {
                if (disposing)
                {
                    this.package.Close();
                }
                try
                {
                    File.Copy(this.tempPackagePath, this.outputPath, true);
                    File.Delete(tempPackagePath);
                }
                catch (Exception) { }
            }
            base.Dispose(disposing);
        }

        public override void AddDirectory(string sourceFolder)
        {
            base.AddDirectory(sourceFolder);
            // The folder's own name becomes the top of the part paths, so "C:\in\shp\a.dbf" is
            // stored as "/shp/a.dbf".
            this.AddFolderParts(sourceFolder, Path.GetFileName(sourceFolder));
        }
        public override void AddFile(string sourcePath)
        {
            base.AddFile(sourcePath);
            this.AddPart(sourcePath, Path.GetFileName(sourcePath));
        }

        /// <summary>
        /// Adds the files of a folder first, then recurses into each subfolder with its name
        /// appended, so "shp\sub\b.prj" is the part path for a file two levels down; Path.Combine
        /// supplies the platform separator.
        /// </summary>
        private void AddFolderParts(string sourceFolder, string relativePath)
        {
            var directory = new DirectoryInfo(sourceFolder);
            var fileInfos = directory.GetFiles();
            for (int j = 0; j < fileInfos.Length; j++)
            {
                var file = fileInfos[j];
                this.AddPart(file.FullName, Path.Combine(relativePath, file.Name));
            }
            var dirInfos = directory.GetDirectories();
            for (int j = 0; j < dirInfos.Length; j++)
            {
                var dir = dirInfos[j];
                this.AddFolderParts(dir.FullName, Path.Combine(relativePath, dir.Name));
            }
        }
        private void AddPart(string sourcePath, string partPath)
        {
            // For package relationships, the syntax is based on IRI, which is different from the syntax for URI.
            // As described in
            // https://docs.microsoft.com/en-us/dotnet/api/system.io.packaging.packuriprovider.iserializerelationshipuri?view=net-6.0
            // To make things even more confusing, using "\" as directory separator doesn't break anything in ArcGIS Pro
            // while violating the standard.
            var partUri = PackUriHelper.CreatePartUri(new Uri(@"/" + partPath, UriKind.Relative));

            // Adding the same part path twice deletes the earlier part, so the last file added
            // under that name wins.
            if (package.PartExists(partUri))
            {
                package.DeletePart(partUri);
            }
            // Parts get an empty content type and normal compression; the package is flushed after
            // each part is copied in.
            var part = package.CreatePart(partUri, "", CompressionOption.Normal);
            using (var managedFileStream = new FileStream(sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var managedPackageStream = part.GetStream())
                {
                    CopyStream(managedFileStream, managedPackageStream);
                }
            }
            package.Flush();
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0, writing only the bytes actually read,
        /// so a short final chunk is not padded.
        /// </summary>
        private static void CopyStream(System.IO.Stream inputStream, System.IO.Stream outputStream)
        {
            byte[] buffer = new byte[4096];
            int bytesRead;
            while ((bytesRead = inputStream.Read(buffer, 0, 4096)) > 0)
            {
                outputStream.Write(buffer, 0, bytesRead);
            }
        }
    }

    internal sealed class ZipArchiveWriter : ArchiveWriterBase
    {
        private readonly ZipArchive archive;
        public ZipArchiveWriter(string zipPath) 
        {
            if (zipPath is null)
            {
                throw new ArgumentNullException(nameof(zipPath));
            }
            // FileMode.Create replaces any existing file at the path, and the archive owns the
            // stream, so disposing the archive also closes the file.
            this.archive = new ZipArchive(File.Open(zipPath, FileMode.Create), ZipArchiveMode.Create);
        }
        protected override void Dispose(bool disposing)
        {
            // The archive is disposed only on the disposing path and only once, because the base
            // flag is set afterwards.
            if (!base.IsDisposed && disposing)
            {
                this.archive.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This writer accepts only single files; any directory request throws.
        /// </summary>
        public override void AddDirectory(string sourceFolder)
        {
            throw new NotSupportedException();
        }

        public override void AddFile(string sourcePath)
        {
            base.AddFile(sourcePath);
            // The entry is named by file name alone, so it lands at the archive root whatever
            // folder the source came from.
            this.archive.CreateEntryFromFile(sourcePath, Path.GetFileName(sourcePath));
        }
    }

    internal static class WriterFactory
    {
        /// <summary>
        /// A format string that is empty or only whitespace selects the zip writer, and any other
        /// text selects the package writer; a null format throws at Trim.
        /// </summary>
        internal static ArchiveWriterBase CreateWriter(string outputPath, string outputFMT)
        {
            if (outputFMT.Trim().Length == 0)
                return new ZipArchiveWriter(outputPath);
            return new PackageArchiveWriter(outputPath);
        }
    }
}
