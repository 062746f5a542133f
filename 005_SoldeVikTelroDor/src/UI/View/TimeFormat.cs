/*
 * Three time styles; Custom is zero, so it is the default.
 */
namespace SoldeVik.TelroDor.UI.View
{
    [System.Serializable]
    public enum TimeFormat
    {
        Custom,
        ShortTime,
        LongTime
    }
}
