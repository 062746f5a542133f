// Stand-in for the GIS host's SDK: a folder of files as a datastore; its datasets are the ones added to it (no file is read).
namespace ArcGIS.Core.Data {
	public class FileSystemDatastore : Datastore {
		public FileSystemDatastore(FileSystemConnectionPath connectionPath) : base(connectionPath.Path.LocalPath, connectionPath) {
		}
	}
}
