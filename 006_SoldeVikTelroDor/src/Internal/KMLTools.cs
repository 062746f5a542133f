namespace SoldeVik.TelroDor.Internal
{
    // Names of the fields a KML import writes.
    internal static class KMLTools
    {
        internal const string KMZ_FOLDERPATH = "FolderPath";
        internal const string KML_NAME = "Name";
        internal const string KML_DESCRIPTION = "Description";
        internal const string KML_STYLEURLFIELDNAME = "StyleUrl";
        internal const string KML_ZOOM_MIN_FIELDNAME = "MinZoom";
        internal const string KML_ZOOM_MAX_FIELDNAME = "MaxZoom";
        internal const string KML_HOTLINK = "HotLink";
        internal const string KML_OPACITY = "Opacity";
        internal const string KML_ALTITUDEMODEFIELDNAME = "AltitudeMode";
        internal const string KML_ORDER = "Order";
        internal const string KML_CONTENTTYPE = "ContentType";
        internal const string KML_LOOKATFIELDNAME = "LookAt";
    }
}
