/*
 * Base of the part's plain geometries exchanged with the native engine.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal abstract class NativeGeometry
    {
        public abstract Stage ShapeType { get; }

        public abstract int PointCount { get; }

        public abstract Point[] Points { get; }
    }
}
