/*
 * Wraps a Datastore as an IDatasetSource2 item and reads it back out. ToItemAsync passes a
 * non-null datastore to DatastoreItem.OpenAsync, which builds the item on the QueuedTask thread
 * and fills its name, local path and geodatabase domains once. ToDatastore goes the other way
 * through EnvelopeExtractor.cgqk.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    internal static class DatastoreExtensions2
    {
        public static Task<IDatasetSource2> ToItemAsync(this Datastore datastore)
        {
            // A null datastore yields an already completed task holding a null item, so no work is
            // queued.
            return datastore == null ? Task.FromResult((IDatasetSource2)null) : DatastoreItem.OpenAsync(datastore);
        }

        public static Datastore ToDatastore(this IDatasetSource2 source)
        {
            return EnvelopeExtractor.cgqk<Datastore>(source);
        }

        /// <summary>
        /// Holds the datastore through its ValueHolder base. Its three properties have private
        /// setters and are assigned only inside OpenAsync.
        /// </summary>
        internal class DatastoreItem : ValueHolder<Datastore>, IDatasetSource2, IEntity
        {
            private string displayName;

            private string path;

            private IReadOnlyList<FieldDomain> domains;

            public static Task<IDatasetSource2> OpenAsync(Datastore datastore)
            {
                // QueuedTask.Run runs the reads below on ArcGIS Pro's queued worker thread, which
                // is where calls such as GetPath and GetDomains are made.
                return QueuedTask.Run(() =>
            {
                var item = new DatastoreItem(datastore);
                item.Name = DatastoreNameReader.drui(datastore);
                item.Path = datastore.GetPath()?.LocalPath;
                item.Fields = (datastore as Geodatabase)?.GetDomains().Select(a => a.ToDomainDescription()).ToArray();

                return (IDatasetSource2)item;
            }, TaskCreationOptions.None);
            }

            public string Name
            {
                get
                {
                    return displayName;
                }

                private set
                {
                    displayName = value;
                }
            }

            public string Path
            {
                get
                {
                    return path;
                }

                private set
                {
                    path = value;
                }
            }

            public IReadOnlyList<FieldDomain> Fields
            {
                get
                {
                    return domains;
                }

                private set
                {
                    domains = value;
                }
            }

            private DatastoreItem(Datastore datastore)
                : base(datastore)
            {
            }
        }
    }
}
