/*
 * Two serializable choices, SPLIT (0) and DONT_SPLIT (1), with no localization attributes.
 */
namespace SoldeVik.TelroDor
{
    [System.Serializable]
    public enum SplitIntoClustersType
    {
        SPLIT,
        DONT_SPLIT
    }
}
