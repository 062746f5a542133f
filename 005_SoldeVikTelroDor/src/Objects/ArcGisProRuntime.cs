/*
 * Gives the rest of the program an ArcGIS Pro implementation of its runtime, reached through the
 * static Instance singleton. It builds query filters, opens datastores and creates coordinates,
 * envelopes and spatial references, mostly by passing work to extension helpers. Query filters are
 * handed out as proxies that keep the clauses, field names and output spatial reference, and they
 * build the native QueryFilter only when Origin is first read. Opening a datastore runs on
 * QueuedTask and picks the connection type from the path suffix. The private constructor sets up
 * the active map view as an async property.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.Common;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Objects.Geometry;

namespace SoldeVik.TelroDor.Objects
{
	class ArcGisProRuntime : IProxy, IRuntime
	{
		#region AgpQueryFilter

		/// <summary>
		/// Wraps the native filter so callers work only with IQueryFilter, while this runtime can
		/// still reach the ArcGIS object through Origin.
		/// </summary>
		private class AgpQueryFilterProxy : IProxy<ArcGIS.Core.Data.QueryFilter>, IQueryFilter
		{
			private ArcGIS.Core.Data.QueryFilter _origin;

			public AgpQueryFilterProxy(QueryClauses clauses, IEnumerable<string> fieldNames, ISpatialReference outputSpatialReference)
			{
				Clauses = clauses;
				FieldNames = fieldNames;
				OutputSpatialReference = outputSpatialReference;
			}

			public QueryClauses Clauses { get; }

			public IEnumerable<string> FieldNames { get; }

			public ISpatialReference OutputSpatialReference { get; }

			public ArcGIS.Core.Data.QueryFilter Origin { get
				{
					// The native filter is built once and cached. The inputs are get-only, so the
					// cached copy stays in step with them.
					if (this._origin == null)
					{
						AgpQueryFilterProxy proxy = this;
						ArcGIS.Core.Data.QueryFilter queryFilter = new ArcGIS.Core.Data.QueryFilter();
						queryFilter.PostfixClause = this.Clauses.PostfixClause;
						queryFilter.PrefixClause = this.Clauses.PrefixClause;
						queryFilter.WhereClause = this.Clauses.WhereClause;
						queryFilter.OutputSpatialReference = this.OutputSpatialReference?.Origin;
						// A null field list leaves SubFields null rather than building an empty
						// string.
						queryFilter.SubFields = this.FieldNames?.ToString(",");
						var target = queryFilter;

						proxy._origin = target;
					}
					return this._origin;
				} }
		}

		#endregion

		public static IRuntime Instance = new ArcGisProRuntime();

		public IQueryFilter CreateQueryFilter(QueryClauses clauses, IEnumerable<string> fieldNames, ISpatialReference outputSpatialReference)
		{
			return new AgpQueryFilterProxy(clauses, fieldNames, outputSpatialReference);
		}

		/// <summary>
		/// Yields null for any IQueryFilter that this runtime did not create.
		/// </summary>
		internal ArcGIS.Core.Data.QueryFilter GetOrigin(IQueryFilter queryFilter)
		{
			return (queryFilter as AgpQueryFilterProxy)?.Origin;
		}

		public Task<IDatastoreInfo> OpenDatastore(string path)
		{
			// The ArcGIS data objects are built inside QueuedTask.Run, on the thread that ArcGIS
			// Pro uses for this work.
			return QueuedTask.Run<IDatastoreInfo>(() =>
			{
				if (string.IsNullOrEmpty(path))
					return null;

				// The Uri must be absolute. A relative path throws here, outside the try block, so
				// the returned task faults instead of yielding null.
				var uri = new Uri(path.EndsWith("\\") ? path + Path.DirectorySeparatorChar : path, UriKind.Absolute);

				ArcGIS.Core.Data.Datastore datastore = null;
				try
				{
					// The suffix test ignores case, so "roads.GDB" opens as a file geodatabase.
					// Any path ending in neither .shp nor .gdb is opened as a shapefile folder.
					if (path.EndsWith(".shp", StringComparison.OrdinalIgnoreCase))
						datastore = new ArcGIS.Core.Data.Geodatabase(new ArcGIS.Core.Data.MobileGeodatabaseConnectionPath(uri));
					else if (path.EndsWith(".gdb", StringComparison.OrdinalIgnoreCase))
						datastore = new ArcGIS.Core.Data.Geodatabase(new ArcGIS.Core.Data.FileGeodatabaseConnectionPath(uri));
					else
						datastore = new ArcGIS.Core.Data.FileSystemDatastore(new ArcGIS.Core.Data.FileSystemConnectionPath(uri, FileSystemDatastoreType.Shapefile));
				}
				catch  { }

				// Errors from the constructors are swallowed, so a store that cannot be opened
				// gives null, not an exception.
				if (datastore != null)
					return new DatastoreInfo(datastore);

				return null;
			});
		}

		public Task<ICoordinate> CreateCoordinate(double x, double y, double z = double.NaN, double m = double.NaN)
		{
			return CoordinateExtensions.CreateCoordinate(x, y, z, m);
		}

		/// <summary>
		/// Only X and Y are set, because Z and M fall back to their NaN defaults.
		/// </summary>
		public async Task<IEnvelope> CreateEnvelope(double xMin, double yMin, double xMax, double yMax, ISpatialReference spatialReference)
		{
			var min = await this.CreateCoordinate(xMin, yMin);
			var max = await this.CreateCoordinate(xMax, yMax);
			var envelope = await this.CreateEnvelope(min, max, spatialReference);
			return envelope;
		}

		public async Task<IEnvelope> CreateEnvelope(ICoordinate minCoordinate, ICoordinate maxCoordinate, ISpatialReference spatialReference, IEnvelope baseEnvelope = null)
		{
			if (baseEnvelope != null)
			{
				// Keeps the caller's value unless it is null or NaN. For example, a min X of NaN
				// with a base XMin of 10 gives 10.
				double d(double? xyz, double other) => !xyz.HasValue || double.IsNaN(xyz.Value) ? other : xyz.Value;

				// M is always dropped, even when the caller's coordinate had one.
				minCoordinate = await this.CreateCoordinate(
					d(minCoordinate?.X, baseEnvelope.XMin), 
					d(minCoordinate?.Y, baseEnvelope.YMin), 
					d(minCoordinate?.Z, baseEnvelope.Zmin), double.NaN).Fast();

				maxCoordinate = await this.CreateCoordinate(
					d(maxCoordinate?.X, baseEnvelope.XMax), 
					d(maxCoordinate?.Y, baseEnvelope.YMax), 
					d(maxCoordinate?.Z, baseEnvelope.Zmax), double.NaN).Fast();

				spatialReference = spatialReference ?? baseEnvelope.SpatialReference;
			}
			else
			{
				// With no base envelope to fill gaps from, both corners and the spatial reference
				// are required.
				if (minCoordinate == null)
					throw new ArgumentNullException(nameof(minCoordinate));
				if (maxCoordinate == null)
					throw new ArgumentNullException(nameof(maxCoordinate));
				if (spatialReference == null)
					throw new ArgumentNullException(nameof(spatialReference));
			}

			var e = await EnvelopeExtensions.CreateEnvelope(minCoordinate, maxCoordinate, spatialReference);
			return e;
		}

		public async Task<ISpatialReference> CreateSpatialReference(string wkt)
		{
			var srf = await SpatialReferenceExtensions.CreateSpatialReference(wkt);
			return srf;
		}

		#region MapSource
		public IAsyncValue<IMapSource> MapSource { get; }

        private ArcGisProRuntime()
        {
			// The factory converts MapView.Active, which is null while no map view is active.
			this.MapSource = AgpAsyncProperty.CreateAsyncProp<IMapSource>(async () =>
				await MapViewExtensions.ToMapViewAsync(MapView.Active), false);
        }
        #endregion
    }
}
