namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML
{
    // Where the exported features' time comes from (the values of 005's KmlTimeType).
    public enum KmlTimeType
    {
        NO_TIME = 0,
        ONE_TIME_FIELD = 1,
        TWO_TIME_FIELDS = 2,
        TIME_BY_LAYER = 3
    }
}
