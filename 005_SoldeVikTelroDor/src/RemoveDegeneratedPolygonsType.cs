/*
 * Two serializable choices, REMOVE (0) and DONT_REMOVE (1), with no localization attributes.
 */
namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum RemoveDegeneratedPolygonsType
    {
        REMOVE,
        DONT_REMOVE
    }
}
