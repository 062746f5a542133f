/*
 * Wraps a three-dimensional host coordinate as ICoordinate, builds one from plain numbers, and
 * unwraps an ICoordinate back to the host type.
 */
using System.Threading.Tasks;
using ArcGIS.Core.Geometry;
using SoldeVik.Common;

namespace SoldeVik.TelroDor.Objects.Geometry {

    using AgpCoordinate = Coordinate3D;

    internal static class CoordinateProxy {

        public static Task<ICoordinate> ObtainProxy(this AgpCoordinate agpCoordinate) => Task.FromResult<ICoordinate>(new AgpCoordinateProxy(agpCoordinate));

        /// <summary>
        /// Z defaults to NaN, so Create(1, 2) gives a coordinate with X 1, Y 2 and Z NaN.
        /// </summary>
        public static Task<ICoordinate> Create(double x, double y, double z = double.NaN, double m = double.NaN) => new AgpCoordinate(x, y, z).ObtainProxy();

        public static AgpCoordinate GetOrigin(this ICoordinate coordinate) => ProxyHelper.GetOrigin<AgpCoordinate>((IProxy)coordinate);

        private class AgpCoordinateProxy : IProxy<AgpCoordinate>, ICoordinate {
            private readonly AgpCoordinate _origin;

            public AgpCoordinateProxy(AgpCoordinate agpCoordinate) {
                _origin = agpCoordinate;
            }

            public double X => _origin.X;

            public double Y => _origin.Y;

            public double Z => _origin.Z;

            /// <summary>
            /// Implemented explicitly, so the wrapped value can be reached only through IProxy and
            /// not through ICoordinate.
            /// </summary>
            AgpCoordinate IProxy<AgpCoordinate>.Origin => _origin;
        }
    }
}
