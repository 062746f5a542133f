/*
 * Holds the tool settings as given; the cut-off defaults to 1.1, and holes are disallowed unless
 * set.
 */
namespace SoldeVik.TelroDor.Geoprocessing.Tools.ConcaveHull
{
    public class ConcaveHullProps
    {
        public string SpatialReference { get; set; }

        public string Extent { get; set; }

        public string GeometryType { get; set; }

        public double CutOffValue { get; set; } = 1.1;

        public bool HolesAllowed { get; set; } = false;
    }
}
