namespace SoldeVik.TelroDor
{
  using System;

  /// <summary>Types of datasets. Extends the Dataset type value.</summary>
  [Serializable]
  [Flags]
    public enum XtDatasetType
    {
        /// <summary>The container.</summary>
        Container = 1,          // 0x00000001
        /// <summary>The feature dataset.</summary>
        FeatureDataset = 2,     // 0x00000002
        /// <summary>The feature class.</summary>
        FeatureClass = 4,       // 0x00000004
        /// <summary>The planar graph.</summary>
        PlanarGraph = 8,        // 0x00000008
        /// <summary>The geometric network.</summary>
        GeometricNetwork = 16,  // 0x00000010
        /// <summary>The topology.</summary>
        Topology = 32,          // 0x00000020
        /// <summary>The text.</summary>
        Text = 64,              // 0x00000040
        /// <summary>The table.</summary>
        Table = 128,            // 0x00000080
        /// <summary>The relationship class.</summary>
        RelationshipClass = 256,// 0x00000100
        /// <summary>The raster dataset.</summary>
        RasterDataset = 512,            // 0x00000200
        /// <summary>The raster band.</summary>
        RasterBand = 1024,      // 0x00000400
        /// <summary>The TIN.</summary>
        Tin = 2048,             // 0x00000800
        /// <summary>The cad drawing.</summary>
        CadDrawing = 4096,      // 0x00001000
        /// <summary>The raster catalog.</summary>
        RasterCatalog = 8192,   // 0x00002000

        Toolbox = 16384,        // 0x00004000
        /// <summary>The tool.</summary>
        Tool = 32768,           // 0x00008000
        /// <summary>The new network dataset.</summary>
        NetworkDataset = 65536, // 0x00010000
        /// <summary>The terrain.</summary>
        Terrain = 131072,       // 0x00020000
        /// <summary>The representation class.</summary>
        RepresentationClass = 262144,             // 0x00040000
        /// <summary>The cadastral fabric.</summary>
        CadastralFabric = 524288,    // 0x00080000
        /// <summary>The schematic dataset.</summary>
        SchematicDataset = 1048576,  // 0x00100000

        Locator = 2097152,      // 0x00200000

        Map = 4194304,          // 0x00400000

        Layer =  8388608,       // 0x00800000

        Style = 16777216,       // 0x01000000

        MosaicDataset = 33554432, // 0x02000000

        LasDataset = 67108864,  // 0x04000000

        File = 134217728,       // 0x08000000
                                /// <summary>Unknown.</summary>
        Unknown = 268435456,    // 0x10000000
        /// <summary>The editable geodatabase datasets.</summary>
        Geo = MosaicDataset | SchematicDataset | CadastralFabric | Terrain | NetworkDataset | RasterCatalog | CadDrawing | Tin | RasterBand | RasterDataset | Topology | GeometricNetwork | FeatureClass | FeatureDataset, // 0x021B3E36
        /// <summary>Any datasets.</summary>
        Any = 536870911, // 0x1FFFFFFF
    }
}
