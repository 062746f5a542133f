namespace SoldeVik.TelroDor.Internal
{
    // The dataset fields an import adds of its own.
    internal enum TableCode
    {
        ObjectId,
        Geometry,
        Raster,
        Text,
        Name,
        Title
    }
}
