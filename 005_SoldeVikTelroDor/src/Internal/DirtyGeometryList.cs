/*
 * Holds geometries of type T with a spatial reference and a dirty flag that callers read and set
 * through IsDirty. AddGeometries walks its input with an explicit enumerator and passes each
 * element to bymz, while the enumerators, indexer and Count expose the stored items as Geometry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using ArcGIS.Core.Geometry;
using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    [DebuggerDisplay("Count = {Count}")]
    internal sealed partial class DirtyGeometryList<T> : IEnumerable<Geometry>
      where T : Geometry
    {
        private readonly SpatialReference spatialReference;
        private readonly List<T> items = new List<T>();
        private bool isDirty;

        public DirtyGeometryList(SpatialReference reference)
        {
            spatialReference = reference;
        }

        public bool IsDirty
        {
            get => isDirty;
            set => isDirty = value;
        }

        public void AddGeometries(IEnumerable<Geometry> geometries)
        {
            // The using block disposes the enumerator even when bymz throws part way through.
            using (IEnumerator<Geometry> enumerator = SingletonHolder30112.dyfk(geometries))
            {
                while (SingletonHolder0944.cnnb(enumerator))
                {
                    Geometry geometry = SingletonHolder30212.dyfm(enumerator);
                    bymz(geometry);
                }
            }
        }

        /// <summary>
        /// Only the items are emptied; isDirty keeps its value.
        /// </summary>
        public void Clear() => items.Clear();

        public IEnumerator<Geometry> GetEnumerator() => items.GetEnumerator();

        /// <summary>
        /// The cast boxes the List&lt;T&gt;.Enumerator struct for non-generic callers.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() => (IEnumerator)items.GetEnumerator();

        public Geometry this[int index] => items[index];

        public bool HasItems => items.Count > 0;

        public int Count => items.Count;
    }
}
