/*
 * Settings for DivideOverlappingAreas; FillInHoles is passed to the cursor as PreserveHoles, and
 * Extent is parsed as envelope JSON.
 */
namespace SoldeVik.TelroDor.Geoprocessing.Tools.DivideOverlappingAreas
{
	public class DivideOverlappingAreasProps
	{
		public string SpatialReference { get; set; }
		public string Extent { get; set; }
		public bool HasZ { get; set; }
		public bool HasM { get; set; }
		public bool FillInHoles { get; set; }
	}
}
