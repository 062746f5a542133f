/*
 * Defines a combinable set of owner bit flags and two plain enums that name field roles.
 */
using System;

namespace SoldeVik.TelroDor.Tools.KML
{
    [Flags]
    public enum AttributeFieldOwner
    {
        None = 0,
        PointDataset = 1,
        PolylineDataset = 2,
        PolygonDataset = 4,
        RasterCatalog = 8,
        RasterDataTable = 16,
        /// <summary>
        /// Raster is 8 | 16 = 24, and All is 1 | 2 | 4 | 24 = 31, so All covers every single flag.
        /// HasFlag(Raster) is true only when both raster bits are set.
        /// </summary>
        Raster = RasterCatalog | RasterDataTable,
        All = PointDataset | PolylineDataset | PolygonDataset | Raster
    }

    public enum AttributeFieldType
    {
        Name,
        Description,
        Snippet,
        Address,
        TimeSpanBegin,
        TimeSpanEnd,
        TimeStampWhen,
        Extrude,
        AltitudeMode,
        Tessellate,
        Schema,
        Altitude,
        DrawOrder
    }

    public enum ServiceFieldType
    {
        Symbology,
        Labeling,
        Transparency,
        ObjectId,
        Shape,
        RasterName,
        Raster
    }
}
