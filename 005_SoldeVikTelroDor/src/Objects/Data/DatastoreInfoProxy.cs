/*
 * Wraps an ArcGIS Pro Datastore in a read-only IDatastoreInfo snapshot and unwraps it again.
 * ObtainProxy hands off to the nested proxy's Create. Create reads the connection string, the
 * local path and, for geodatabases, the domains, all on the QueuedTask thread, and converts each
 * domain through DomainProxy.ObtainProxy. GetOrigin returns the wrapped Datastore through
 * ProxyHelper.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Objects.Data
{
    internal static class DatastoreInfoProxy
    {
        public static Task<IDatastoreInfo> ObtainProxy(this Datastore agpDatastore)
        {
            if (agpDatastore == null)
            {
                // A null datastore yields a null Task, not a Task holding null, so callers must
                // check the Task itself before awaiting it.
                return null;
            }

            return AgpDatastoreInfoProxy.Create(agpDatastore);
        }


        public static Datastore GetOrigin(this IDatastoreInfo datastoreInfo)
        {
            // The direct cast throws InvalidCastException when the given IDatastoreInfo does not
            // implement IProxy.
            return ProxyHelper.GetOrigin<Datastore>((IProxy)datastoreInfo);
        }



        private class AgpDatastoreInfoProxy : ProxyBase<Datastore>, IDatastoreInfo
        {
            public static Task<IDatastoreInfo> Create(Datastore agpDatastore)
            {
                return QueuedTask.Run<IDatastoreInfo>(() =>
                {
                    var datastoreProxy = new AgpDatastoreInfoProxy(agpDatastore);

                    datastoreProxy.ConnectionString = agpDatastore.GetConnectionString();

                    var path = agpDatastore.GetPath();
                    if (path == null)
                    {
                        datastoreProxy.Path = null;
                    }
                    else
                    {
                        // LocalPath turns the Uri returned by GetPath into a plain file-system
                        // path string.
                        datastoreProxy.Path = path.LocalPath;
                    }

                    // Domains stays null for any datastore that is not a Geodatabase. Domain kinds
                    // that DomainProxy does not handle become null entries in the array.
                    if (agpDatastore is Geodatabase gdb)
                    {
                        datastoreProxy.Domains = gdb.GetDomains().Select(d => d.ObtainProxy())
                            .ToArray();
                    }

                    return datastoreProxy;
                });
            }

            private AgpDatastoreInfoProxy(Datastore agpDatastore)
                : base(agpDatastore)
            {
            }


            public string ConnectionString { get; private set; }
            public string Path { get; private set; }

            public IReadOnlyList<Domain> Domains { get; private set; }

        }
    }
}
