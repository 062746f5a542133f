namespace SoldeVik.TelroDor
{
    using System;
    using SoldeVik.TelroDor.Internal;
    using SoldeVik.TelroDor.Properties;

    /// <summary>The units used to differentiate between distances and angles.</summary>
    [Serializable]
    public enum Units
    {
  /// <summary>Unknown unit of measure.</summary>
  [ConversionFactor(0)][LocalizedDescription(typeof(Resources), "Units_Unknown")][LocalizedDisplayName(typeof(Resources), "Units_Unknown")] Unknown = 0,
  /// <summary>Inches.</summary>
  [ConversionFactor(0.0254)][LocalizedDescription(typeof(Resources), "Units_Inches")][LocalizedDisplayName(typeof(Resources), "Units_Inches")] Inches = 1,
  /// <summary>Points (Printer's Point). 1 point = 1/72 of an inch. 12 points = 1 pica.</summary>
  [ConversionFactor(0.00035149999999644987)][LocalizedDescription(typeof(Resources), "Units_Points")][LocalizedDisplayName(typeof(Resources), "Units_Points")] Points = 2,
  /// <summary>Feet.</summary>
  [ConversionFactor(0.3048)][LocalizedDescription(typeof(Resources), "Units_Feet")][LocalizedDisplayName(typeof(Resources), "Units_Feet")] Feet = 3,
  /// <summary>Yards.</summary>
  [ConversionFactor(0.9144)][LocalizedDescription(typeof(Resources), "Units_Yards")][LocalizedDisplayName(typeof(Resources), "Units_Yards")] Yards = 4,
  /// <summary>Miles.</summary>
  [ConversionFactor(1609.344)][LocalizedDescription(typeof(Resources), "Units_Miles")][LocalizedDisplayName(typeof(Resources), "Units_Miles")] Miles = 5,
  /// <summary>Nautical Miles.</summary>
  [ConversionFactor(1852.0)][LocalizedDescription(typeof(Resources), "Units_NauticalMiles")][LocalizedDisplayName(typeof(Resources), "Units_NauticalMiles")] NauticalMiles = 6,
  /// <summary>Millis.</summary>
  [ConversionFactor(0.001)][LocalizedDescription(typeof(Resources), "Units_Millimeters")][LocalizedDisplayName(typeof(Resources), "Units_Millimeters")] Millimeters = 7,
  /// <summary>Centis.</summary>
  [ConversionFactor(0.01)][LocalizedDescription(typeof(Resources), "Units_Centimeters")][LocalizedDisplayName(typeof(Resources), "Units_Centimeters")] Centimeters = 8,
  /// <summary>Meters.</summary>
  [ConversionFactor(1)][LocalizedDescription(typeof(Resources), "Units_Meters")][LocalizedDisplayName(typeof(Resources), "Units_Meters")] Meters = 9,
  /// <summary>Kilometer.</summary>
  [ConversionFactor(1000)][LocalizedDescription(typeof(Resources), "Units_Kilometers")][LocalizedDisplayName(typeof(Resources), "Units_Kilometers")] Kilometers = 10,
  /// <summary>Decimeter.</summary>
  [ConversionFactor(0.1)][LocalizedDescription(typeof(Resources), "Units_Decimeters")][LocalizedDisplayName(typeof(Resources), "Units_Decimeters")] Decimeters = 12,
  /// <summary>US survey inches - 39.37 inches == 1.0 meter.</summary>
  [ConversionFactor(0.0254000508001016)][LocalizedDescription(typeof(Resources), "Units_Inches_US")][LocalizedDisplayName(typeof(Resources), "Units_Inches_US")] InchesUS = 13,
  /// <summary>US survey feet- 3.28083333333333333333 feet == 1.0 meter.</summary>
  [ConversionFactor(0.304800609601219)][LocalizedDescription(typeof(Resources), "Units_Feet_US")][LocalizedDisplayName(typeof(Resources), "Units_Feet_US")] FeetUS = 14,
  /// <summary>US survey yards.</summary>
  [ConversionFactor(0.914401828803658)][LocalizedDescription(typeof(Resources), "Units_Yards_US")][LocalizedDisplayName(typeof(Resources), "Units_Yards_US")] YardsUS = 15,
  /// <summary>US survey miles - 5280 feet == 1.0 mile.</summary>
  [ConversionFactor(1609.34721869444)][LocalizedDescription(typeof(Resources), "Units_Miles_US")][LocalizedDisplayName(typeof(Resources), "Units_Miles_US")] MilesUS = 16,
  /// <summary>Great Britian nautical miles.</summary>
  [ConversionFactor(1853.184)][LocalizedDescription(typeof(Resources), "Units_NauticalMiles_UK")][LocalizedDisplayName(typeof(Resources), "Units_NauticalMiles_UK")] NauticalMilesUK = 17,
  /// <summary>US nautical miles.</summary>
  [ConversionFactor(1853.248)][LocalizedDescription(typeof(Resources), "Units_NauticalMiles_US")][LocalizedDisplayName(typeof(Resources), "Units_NauticalMiles_US")] NauticalMilesUS = 18,
  /// <summary>International chains.</summary>
  [ConversionFactor(20.1168)][LocalizedDescription(typeof(Resources), "Units_Chains")][LocalizedDisplayName(typeof(Resources), "Units_Chains")] Chains = 19,
  /// <summary>US survey chains.</summary>
  [ConversionFactor(20.1168402336805)][LocalizedDescription(typeof(Resources), "Units_Chains_US")][LocalizedDisplayName(typeof(Resources), "Units_Chains_US")] ChainUS = 20,
  /// <summary>International links.</summary>
  [ConversionFactor(0.201168)][LocalizedDescription(typeof(Resources), "Units_Links")][LocalizedDisplayName(typeof(Resources), "Units_Links")] Links = 21,
  /// <summary>US survey links.</summary>
  [ConversionFactor(0.201168402336805)][LocalizedDescription(typeof(Resources), "Units_Link_US")][LocalizedDisplayName(typeof(Resources), "Units_Link_US")] LinkUS = 22,
  /// <summary>International rods.</summary>
  [ConversionFactor(5.0292)][LocalizedDescription(typeof(Resources), "Units_Rods")][LocalizedDisplayName(typeof(Resources), "Units_Rods")] Rods = 23,
  /// <summary>US survey rods.</summary>
  [ConversionFactor(5.02921005842012)][LocalizedDescription(typeof(Resources), "Units_Rods_US")][LocalizedDisplayName(typeof(Resources), "Units_Rods_US")] RodUS = 24,
  /// <summary>Radian angle unit.</summary>
  [ConversionFactor(1.0)][LocalizedDescription(typeof(Resources), "XtAngularUnits_Radian")][LocalizedDisplayName(typeof(Resources), "XtAngularUnits_Radian")] Radian = 9101, // 0x00002375
  /// <summary>Degree angle unit.</summary>
  [ConversionFactor(0.017453292519943295)][LocalizedDescription(typeof(Resources), "Units_DecimalDegrees")][LocalizedDisplayName(typeof(Resources), "Units_DecimalDegrees")] Degree = 9102, // 0x00002376
  /// <summary>Arc-minute angle unit.</summary>
  [ConversionFactor(double.NaN)][LocalizedDescription(typeof(Resources), "XtAngularUnits_ArcMinute")][LocalizedDisplayName(typeof(Resources), "XtAngularUnits_ArcMinute")] ArcMinute = 9103, // 0x00002377
  /// <summary>Arc-second angle unit.</summary>
  [ConversionFactor(double.NaN)][LocalizedDescription(typeof(Resources), "XtAngularUnits_ArcSecond")][LocalizedDisplayName(typeof(Resources), "XtAngularUnits_ArcSecond")] ArcSecond = 9104, // 0x00002378
  /// <summary>Gradian angle unit.</summary>
  [ConversionFactor(double.NaN)][LocalizedDescription(typeof(Resources), "XtAngularUnits_Grad")][LocalizedDisplayName(typeof(Resources), "XtAngularUnits_Grad")] Grad = 9105, // 0x00002379
  /// <summary>Gon angle unit (same as Gradian).</summary>
  [ConversionFactor(double.NaN)][LocalizedDescription(typeof(Resources), "XtAngularUnits_Gon")][LocalizedDisplayName(typeof(Resources), "XtAngularUnits_Gon")] Gon = 9106, // 0x0000237A
  /// <summary>Microradian angle unit.</summary>
  [ConversionFactor(double.NaN)][LocalizedDescription(typeof(Resources), "XtAngularUnits_Microradian")][LocalizedDisplayName(typeof(Resources), "XtAngularUnits_Microradian")] Microradian = 9109, // 0x0000237D
  /// <summary>Centesimal arc-minute angle unit.</summary>
  [ConversionFactor(double.NaN)][LocalizedDescription(typeof(Resources), "XtAngularUnits_CentesimalArcMinute")][LocalizedDisplayName(typeof(Resources), "XtAngularUnits_CentesimalArcMinute")] CentesimalArcMinute = 9112, // 0x00002380
  /// <summary>Centesimal arc-second angle unit.</summary>
  [ConversionFactor(double.NaN)][LocalizedDescription(typeof(Resources), "XtAngularUnits_CentesimalArcSecond")][LocalizedDisplayName(typeof(Resources), "XtAngularUnits_CentesimalArcSecond")] CentesimalArcSecond = 9113, // 0x00002381
  /// <summary>Used by the military. 6400 mils in a circle.</summary>
  [ConversionFactor(double.NaN)][LocalizedDescription(typeof(Resources), "XtAngularUnits_Mil")][LocalizedDisplayName(typeof(Resources), "XtAngularUnits_Mil")] Mil = 9114, // 0x00002382
}
}
