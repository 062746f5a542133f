/*
 * Carries the spatial reference string that ConvexHull parses in its constructor.
 */
namespace SoldeVik.TelroDor.Geoprocessing.Tools.ConvexHull
{
	public class ConvexHullProps
	{
		public string SpatialReference { get; set; }
	}
}
