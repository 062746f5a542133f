/*
 * Opens SQLite and GeoPackage files as ArcGIS Database datastores. It accepts only application
 * files with a .sqlite or .gpkg extension, compared ignoring case. Feature datasets are not
 * supported, so the second tuple item is always null. Any failure during the open, including a
 * relative path rejected by the Uri constructor, returns two nulls. TryReopen opens on QueuedTask;
 * OpenDataset opens on the calling thread.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class SqliteOpener : IDatastoreOpener
	{
		private readonly string[] SQLiteExtensions = new string[] { ".sqlite", ".gpkg" };

		public async Task<Tuple<Datastore, FeatureDatasetDefinition>> TryReopen(string path)
		{
			if (CanOpen(path) == false)
				return Tuple.Create<Datastore, FeatureDatasetDefinition>(null, null);

			try
			{
				var connection = new SQLiteConnectionPath(new Uri(path, UriKind.Absolute));
				return await QueuedTask.Run(() => Tuple.Create<Datastore, FeatureDatasetDefinition>(
					new ArcGIS.Core.Data.Database(connection), null));
					// SQLite connection file opens a connection to the databse - need QueuedTask to be safe
			}
			catch
			{
				return Tuple.Create<Datastore, FeatureDatasetDefinition>(null, null);
			}
		}

		/// <summary>
		/// Not wrapped in QueuedTask, so the caller's thread creates the Database.
		/// </summary>
		public Tuple<Datastore, FeatureDatasetDefinition> OpenDataset(string path)
		{
			if (CanOpen(path) == false)
				return Tuple.Create<Datastore, FeatureDatasetDefinition>(null, null);

			try
			{
				return Tuple.Create<Datastore, FeatureDatasetDefinition>(
					new ArcGIS.Core.Data.Database(new SQLiteConnectionPath(new Uri(path, UriKind.Absolute))), null);
			}
			catch
			{
				return Tuple.Create<Datastore, FeatureDatasetDefinition>(null, null);
			}
		}

		public bool CanOpen(string path)
		{
			// Short-circuiting keeps null or empty paths away from the extension and file checks.
			return !string.IsNullOrEmpty(path)
				&& SQLiteExtensions.Any(e => XFile.HasExtension(path, e, StringComparison.InvariantCultureIgnoreCase))
				&& XPath.IsPathApplicationFile(path);
		}
	}
}
