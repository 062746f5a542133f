/*
 * ASCENDING is 0, so it is the default.
 */
namespace SoldeVik.TelroDor.Enums
{
    public enum SortOrder
    {
        ASCENDING = 0,
        DESCENDING = 1
    }
}
