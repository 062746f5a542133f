namespace SoldeVik.TelroDor.Geoprocessing.Tools.ExportToKML
{
    // How the exported features are labelled (the values of 005's KmlLabelByType).
    public enum KmlLabelType
    {
        NoLabels = 0,
        LABEL_BY_FIELD = 1,
        LABEL_BY_LAYER = 2
    }
}
