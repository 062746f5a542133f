/*
 * Opens a geodatabase through a .sde connection file, optionally followed by a feature dataset
 * name inside that file. CanOpen accepts either the connection file itself or a path whose parent
 * is one. Both open methods split off the dataset part when present, build the Geodatabase and
 * look up the dataset definition. Every failure is swallowed and reported as two nulls. TryReopen
 * runs the open on QueuedTask, while OpenDataset runs it on the calling thread.
 */
using System;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using SoldeVik.Core.Data;
using SoldeVik.Core.Data.Fields;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class GdbDatastoreOpener : IDatastoreOpener
	{
		private const string GeodatabaseFileExtension = ".sde";

		public async Task<Tuple<Datastore, FeatureDatasetDefinition>> TryReopen(string path)
		{
			if (CanOpen(path) == false)
				return Tuple.Create<Datastore, FeatureDatasetDefinition>(null, null);

			string featureDataset = null;
			// A path that is not itself an application file is taken as connection file plus
			// dataset name, matching CanOpen's check of the parent directory.
			if (!XPath.IsPathApplicationFile(path))
				(path, featureDataset) = PathSplitter.SplitDatasetPath(path);

			try
			{
				var connectionFile = new DatabaseConnectionFile(new Uri(path, UriKind.Absolute));
				return await QueuedTask.Run(() =>
				{
					var gdb = new Geodatabase(connectionFile);
					// The definition is looked up only when a dataset name was split off;
					// otherwise the second tuple item stays null.
					var fds = gdb != null && !string.IsNullOrEmpty(featureDataset)
						? gdb.GetDefinition<FeatureDatasetDefinition>(featureDataset)
						: null;
					return Tuple.Create<Datastore, FeatureDatasetDefinition>(gdb, fds);
				});
				// geodatabase connection file opens a connection to the databse server -
				// need to use QueuedTask to ensure correct SDE thread
			}
			catch
			{
				return Tuple.Create<Datastore, FeatureDatasetDefinition>(null, null);
			}
		}

		/// <summary>
		/// Same steps as TryReopen, but without QueuedTask, so the caller decides which thread
		/// opens the connection.
		/// </summary>
		public Tuple<Datastore, FeatureDatasetDefinition> OpenDataset(string path)
		{
			if (CanOpen(path) == false)
				return Tuple.Create<Datastore, FeatureDatasetDefinition>(null, null);

			string featureDataset = null;
			if (!XPath.IsPathApplicationFile(path))
				(path, featureDataset) = PathSplitter.SplitDatasetPath(path);

			try
			{
				var gdb = new Geodatabase(new DatabaseConnectionFile(new Uri(path, UriKind.Absolute)));
				var fds = gdb != null && !string.IsNullOrEmpty(featureDataset)
					? gdb.GetDefinition<FeatureDatasetDefinition>(featureDataset)
					: null;
				return Tuple.Create<Datastore, FeatureDatasetDefinition>(gdb, fds);
			}
			catch
			{
				return Tuple.Create<Datastore, FeatureDatasetDefinition>(null, null);
			}
		}

		/// <summary>
		/// The extension is compared ignoring case, first on the path and then on its parent, so
		/// both a connection file and a dataset beneath one pass.
		/// </summary>
		public bool CanOpen(string path)
		{
			if (string.IsNullOrEmpty(path))
				return false;

			if (XFile.HasExtension(path, GeodatabaseFileExtension, StringComparison.InvariantCultureIgnoreCase)
				&& XPath.IsPathApplicationFile(path))
				return true;

			path = XPath.PathGetDirectoryName(path);
			if (string.IsNullOrEmpty(path))
				return false;

			return XFile.HasExtension(path, GeodatabaseFileExtension, StringComparison.InvariantCultureIgnoreCase)
				&& XPath.IsPathApplicationFile(path);
		}
	}
}
