/*
 * Base giving input classes a settable spatial reference, which stays null until assigned.
 */
using ArcGIS.Core.Geometry;
namespace SoldeVik.TelroDor.Internal
{
    internal abstract class SpatialReferenceBase
    {
        private SpatialReference spatialReference;

        public SpatialReference SpatialReference
        {
            get { return spatialReference; }
            set { spatialReference = value; }
        }
    }
}
