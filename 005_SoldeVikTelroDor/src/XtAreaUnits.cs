namespace SoldeVik.TelroDor
{
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;

  /// <summary>Units used to differentiate between area values.</summary>
  [Serializable]
  public enum XtAreaUnits
    {
        /// <summary>Unknown areas unit of measurement.</summary>
        [ConversionFactor(0)] // 0x0000000000000000
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_UnknownAreaUnits")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_UnknownAreaUnits")]
        UnknownAreaUnits = 0,
        /// <summary>Square inches.</summary>
        [ConversionFactor(0.00064516)] // 0x3F50A3D70A3D70A4
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_SquareInches")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_SquareInches")]
        SquareInches = 1,
        /// <summary>Square feet.</summary>
        [ConversionFactor(0.09290304)] // 0x3FB7C6A7EF9DB22D
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_SquareFeet")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_SquareFeet")]
        SquareFeet = 2,
        /// <summary>Square yards.</summary>
        [ConversionFactor(0.83612736)] // 0x3FEAD88B8038080C
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_SquareYards")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_SquareYards")]
        SquareYards = 3,
        /// <summary>Acres.</summary>
        [ConversionFactor(4046.8564224)] // 0x40AFC407EFE0B6B3
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_Acres")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_Acres")]
        Acres = 4,
        /// <summary>Square miles.</summary>
        [ConversionFactor(2589988.110336)] // 0x4143C2920E1F7D74
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_SquareMiles")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_SquareMiles")]
        SquareMiles = 5,
        /// <summary>Square millimeters.</summary>
        [ConversionFactor(0.000001)] // 0x3EB0C6F7A0B5ED8D
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_SquareMillimeters")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_SquareMillimeters")]
        SquareMillimeters = 6,
        /// <summary>Square centimeters.</summary>
        [ConversionFactor(0.0001)] // 0x3F1A36E2EB1C432D
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_SquareCentimeters")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_SquareCentimeters")]
        SquareCentimeters = 7,
        /// <summary>Square decimeters.</summary>
        [ConversionFactor(0.010000000000000002)] // 0x3F847AE147AE147B
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_SquareDecimeters")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_SquareDecimeters")]
        SquareDecimeters = 8,
        /// <summary>Square meters.</summary>
        [ConversionFactor(1)] // 0x3FF0000000000000
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_SquareMeters")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_SquareMeters")]
        SquareMeters = 9,
        /// <summary>Ares.</summary>
        [ConversionFactor(100)] // 0x4059000000000000
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_Ares")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_Ares")]
        Ares = 10,
        /// <summary>Hectares.</summary>
        [ConversionFactor(10000)] // 0x40C3880000000000
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_Hectares")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_Hectares")]
        Hectares = 11,
        /// <summary>Square kilometers.</summary>
        [ConversionFactor(1000000)] // 0x412E848000000000
        [LocalizedDescription(typeof(Resources), "XtAreaUnits_SquareKilometers")]
        [LocalizedDisplayName(typeof(Resources), "XtAreaUnits_SquareKilometers")]
        SquareKilometers = 12, // 0x0000000C
    }
}
