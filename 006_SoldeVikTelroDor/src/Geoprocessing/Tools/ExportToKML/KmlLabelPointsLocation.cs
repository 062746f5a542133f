namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML
{
    // Where label points of lines and areas are written (005's KmlLabelPointLocation, with the places the exporter also names).
    public enum KmlLabelPointsLocation
    {
        FILE = 0,
        FOLDER = 1,
        FEATURE = 2,
        DOCUMENT = 3,
        FirstPoint = 4
    }
}
