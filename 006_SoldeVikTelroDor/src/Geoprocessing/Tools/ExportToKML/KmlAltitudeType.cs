namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML
{
    // How the exported features' altitude is given (the values of 005's KmlAltitudeType).
    public enum KmlAltitudeType
    {
        NO_ALTITUDE = 0,
        LAYER = 1,
        Z_COORDINATE = 2,
        FIELD = 3,
        VALUE = 4
    }
}
