
/*
 * Accepts only non-empty directory paths, and rejects a directory whose name has an extension when
 * it counts as a datastore folder inside its parent.
 */
namespace SoldeVik.TelroDor.Internal
{
	internal sealed class FileSystemDatastoreProbe : FileSystemDatastoreOpener
	{
		public FileSystemDatastoreProbe() : base(ArcGIS.Core.Data.FileSystemDatastoreType.Shapefile) { }

		public override bool CanOpen(string path)
		{
			if (string.IsNullOrEmpty(path))
				return false;

			if (!XPath.IsDirectory(path))
				return false;

			// A directory with no extension is accepted at once and skips the datastore-folder
			// check.
			if (string.IsNullOrEmpty(XPath.PathGetExtension(path)))
				return true;

			if (XPath.IsDatastoreFolder(XPath.PathGetDirectoryName(path), path))
				return false;

			return true;
		}
	}
}
