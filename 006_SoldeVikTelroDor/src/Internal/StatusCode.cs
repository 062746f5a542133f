/*
 * Error codes of the divide-overlapping-areas run, reported through DataException.ErrorCode.
 */
namespace SoldeVik.TelroDor.Internal
{
    public enum StatusCode
    {
        Undefined = 0,
        PolygonLayerUndefined = 1,
        FieldSettingsUndefined = 2,
        ConnectionNotAllowed = 3,
        FieldValueUndefined = 4,
        UserAborted = 5,
        ComError = 6,
        WkbError = 7,
        ExistingLayer = 8,
        Cancel = 9
    }
}
