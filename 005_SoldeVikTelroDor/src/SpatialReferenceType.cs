/*
 * Three serializable values, Unknown (0), Geographic (1) and Projected (2), without localization
 * attributes. Unknown is therefore the default.
 */
namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum SpatialReferenceType
    {
        Unknown,
        Geographic,
        Projected
    }

}
