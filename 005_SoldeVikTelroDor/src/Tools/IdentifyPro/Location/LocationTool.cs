/*
 * Turns a screen point into location text for the active map, in a unit chosen by the user or
 * taken from the map. The constructor and both ArcGIS event handlers call UpdateUnits, which
 * rebuilds the offered Units when the map's spatial reference changes and picks a Unit that fits
 * it. SetPoint and SetUnits store their input in _point, Unit and SpatialReference, then call
 * UpdateAsync. UpdateAsync converts the point, formats it for the current Unit and publishes it
 * through Location, which raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core.UnitFormats;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Properties;
using SoldeVik.TelroDor.Tools.Statistics;
using SoldeVik.TelroDor.UI.ViewModels;
using Geometry = SoldeVik.TelroDor.Objects.Geometry;
using MapView = ArcGIS.Desktop.Mapping.MapView;

namespace SoldeVik.TelroDor.Tools.IdentifyPro.Location;

public sealed class LocationTool : INotifyPropertyChanged
{
    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Returns the display unit type. Value is a display unit type in the <see cref="DisplayUnitsType"/> enumeration.
    /// </summary>
    public DisplayUnitsType Unit { get; private set; } = DisplayUnitsType.Unknown;

    /// <summary>
    /// Takes every enum value numerically at or below Inches, so it depends on declaration order: a
    /// value declared before Inches is treated as linear.
    /// </summary>
    private static readonly DisplayUnitsType[] LinearUnits = Enum.GetValues<DisplayUnitsType>().Where(unit => unit <= DisplayUnitsType.Inches).ToArray();

    /// <summary>
    /// Gets the display unit types available for the spatial reference of the current map.
    /// </summary>
    public DisplayUnitsType[] Units { get; private set; }

    /// <summary>
    /// UpdateAsync projects a point to its geographic coordinate system first when Unit is one of
    /// these, so X and Y arrive as degrees.
    /// </summary>
    private static readonly DisplayUnitsType[] AngularUnits = [
        DisplayUnitsType.UTM,
        DisplayUnitsType.USNationalGrid,
        DisplayUnitsType.MilitaryGridReference,
        DisplayUnitsType.DegreesDecimalMinutes,
        DisplayUnitsType.DegreesMinutesSeconds,
        DisplayUnitsType.DecimalDegrees,
    ];

    /// <summary>
    /// Gets the spatial reference used to display the location when the unit is
    /// <see cref="DisplayUnitsType.SpatialReference"/>.
    /// </summary>
    public Geometry.ISpatialReference? SpatialReference { get; private set; }

    /// <summary>
    /// Last spatial reference seen; UpdateUnits compares against it so Units and Location reset
    /// only when the reference actually changes.
    /// </summary>
    private SpatialReference? _mapSpatialReference;

    public LocationTool()
    {
        // Starts with every value; UpdateUnits narrows the list once the map's spatial reference
        // is read.
        Units = EnumHelper.GetValues<DisplayUnitsType>().ToArray();
        var mapView = MapView.Active;
        var map = mapView?.Map;
        // The task is discarded, so construction does not wait and Units may briefly hold the full
        // list.
        _ = UpdateUnits(map, true);
        // With false, the subscription does not keep this instance alive, so the tool must be
        // referenced elsewhere to keep receiving events.
        ActiveMapViewChangedEvent.Subscribe(OnActiveMapViewChanged, false);
        MapPropertyChangedEvent.Subscribe(OnMapPropertyChanged, false);
    }

    /// <summary>
    /// Gets the map spatial reference, or <c>null</c> if no map spatial reference is loaded.
    /// </summary>
    public Geometry.ISpatialReference? MapSpatialReference
    {
        get
        {
            var mapView = MapView.Active;
            if (mapView == null)
                return null;
            var map = mapView.Map;
            if (map == null)
                return null;
            var mapSpatialReference = map.SpatialReference;
            // The ArcGIS reference is handed to SingletonHolder23412.ToSpatialReference to get the
            // program's own interface type.
            return mapSpatialReference == null ? null : SingletonHolder23412.ToSpatialReference(mapSpatialReference);
        }
    }

    /// <summary>
    /// Sets the point to display the location for
    /// </summary>
    public Task SetPoint(Point? point)
    {
        // A null point clears the stored point but leaves the current Location text as it is.
        _point = point;
        return !_point.HasValue ? Task.CompletedTask : UpdateAsync(_point.Value);
    }

    /// <summary>
    /// Sets unit types for a location transformation
    /// </summary>
    /// <param name="unit">A unit type</param>
    /// <param name="spatialReference">
    /// The spatial reference used when the unit is <see cref="DisplayUnitsType.SpatialReference"/>.
    /// </param>
    public Task SetUnits(DisplayUnitsType unit, Geometry.ISpatialReference? spatialReference = null)
    {
        Unit = unit;
        SpatialReference = spatialReference;
        // The unit is recorded and committed to statistics even when there is no point to display
        // yet.
        StatisticsManager.SetValue(ComponentNames.IdentifyPro, StatisticsPropertyType.LocationUnit, unit);
        StatisticsManager.CommitProperties(ComponentNames.IdentifyPro);
        // Recomputes with the last point so Location follows the new unit at once.
        return !_point.HasValue ? Task.CompletedTask : UpdateAsync(_point.Value);
    }

    private async void OnMapPropertyChanged(MapPropertyChangedEventArgs args)
    {
      var hints = args.EventHints;
      var maps = args.Maps;

      var mapView = ArcGIS.Desktop.Mapping.MapView.Active;
      var map = mapView?.Map;
      // Acts only when the hints include a spatial reference change and the changed maps include
      // the active one.
      if (!hints.Contains(MapEventHint.SpatialReference) || !maps.Contains(map))
        return;

      // false keeps the user's current Unit if the new list still offers it.
      await UpdateUnits(map, false);
    }

    private async void OnActiveMapViewChanged(ActiveMapViewChangedEventArgs args)
    {
      var mapView = args.IncomingView;
      if (mapView == null)
        return;

      // true lets the incoming map's location unit format replace Unit.
      await UpdateUnits(mapView.Map, true);
    }

    private async Task UpdateUnits(Map? map, bool useDisplayUnits)
    {
      var mapSpatialReference = map?.SpatialReference;
      if (!ArcGIS.Core.Geometry.SpatialReference.AreEqual(_mapSpatialReference, mapSpatialReference, false, false))
      {
        _mapSpatialReference = mapSpatialReference;

        // An unknown reference offers only Unknown; a reference that is none of the three kinds
        // keeps the previous list.
        if (_mapSpatialReference.IsUnknown)
        {
          Units = [DisplayUnitsType.Unknown];
        }
        else if (_mapSpatialReference.IsProjected)
        {
          // Union drops duplicates and keeps first-seen order: linear units, then angular, then
          // SpatialReference.
          Units = LinearUnits.Union(AngularUnits).Union([DisplayUnitsType.SpatialReference]).ToArray();
        }
        else if (_mapSpatialReference.IsGeographic)
        {
          Units = AngularUnits.Union([DisplayUnitsType.SpatialReference]).ToArray();
        }

        // Clears the text because it describes the old reference; it is not recomputed until the
        // next SetPoint or SetUnits.
        Location = "";
      }

      if (useDisplayUnits)
      {
        var displayUnit = await GetUnit(map);
        if (displayUnit.HasValue)
          Unit = displayUnit.Value;
      }

      // Fallback when the unit is no longer offered, e.g. Feet on a projected map followed by a
      // geographic map becomes DegreesMinutesSeconds.
      if (!Units.Contains(Unit))
      {
        if (_mapSpatialReference.IsUnknown)
        {
          Unit = DisplayUnitsType.Unknown;
        }
        else if (_mapSpatialReference.IsGeographic)
        {
          Unit = DisplayUnitsType.DegreesMinutesSeconds;
        }
        else if (_mapSpatialReference.IsProjected)
        {
          Unit = DisplayUnitsType.Meters;
        }
      }
    }

    private static Task<DisplayUnitsType?> GetUnit(Map? map)
    {
      // GetLocationUnitFormat is read inside QueuedTask.Run, the ArcGIS Pro worker thread.
      return QueuedTask.Run(GetDisplayUnits, TaskCreationOptions.None);

      DisplayUnitsType? GetDisplayUnits()
      {
        var unitFormat = map?.GetLocationUnitFormat();
        if (unitFormat == null)
          return null;

        var unitDisplayName = unitFormat.DisplayName;
        if (unitDisplayName == null)
          return null;

        // Matches the exact display name text; any other name returns null, and UpdateUnits then
        // keeps the current Unit.
        return unitDisplayName switch
        {
            "meters" => DisplayUnitsType.Meters,
            "feet" => DisplayUnitsType.Feet,
            "foot" => DisplayUnitsType.Feet,
            "degrees, minutes, and seconds" => DisplayUnitsType.DegreesMinutesSeconds,
            "degrees and decimal minutes" => DisplayUnitsType.DegreesDecimalMinutes,
            "military grid reference system" => DisplayUnitsType.MilitaryGridReference,
            "USNationalGrid" => DisplayUnitsType.USNationalGrid,
            "UTM" => DisplayUnitsType.UTM,
            _ => null
        };
      }
    }

    private async Task UpdateAsync(Point point)
    {
      var mapView = MapView.Active;
      if (mapView != null)
      {
        // The point is in client (screen) coordinates; ClientToMap runs inside QueuedTask.Run.
        var mapPoint = await QueuedTask.Run(() => mapView.ClientToMap(point), TaskCreationOptions.None);
        if (AngularUnits.Contains(Unit))
        {
          var pointSR = mapPoint.SpatialReference;
          if (pointSR?.IsProjected == true)
          {
            // Projects to the geographic system of the projected reference, so X is longitude and
            // Y latitude.
            mapPoint = (MapPoint)await QueuedTask.Run(() => GeometryExtensions.Project(mapPoint, pointSR.Gcs), TaskCreationOptions.None);
          }
        }

        var x = mapPoint.X;
        var y = mapPoint.Y;
        var location = "";
        // The enum name is the unit suffix appended to several formats below.
        var unitDisplayName = Enum.GetName(typeof(DisplayUnitsType), Unit);
        switch (Unit)
        {
          // Each factor is meters per target unit; ConvertLocation divides meters by it, e.g. 2500
          // m / 1000 = 2.50 km.
          case DisplayUnitsType.Kilometers:
            location = ConvertLocation(mapPoint, unitDisplayName, 1000);
            break;
          case DisplayUnitsType.Meters:
            location = ConvertLocation(mapPoint, unitDisplayName, 1);
            break;
          case DisplayUnitsType.Decimeters:
            location = ConvertLocation(mapPoint, unitDisplayName, 0.1);
            break;
          case DisplayUnitsType.Centimeters:
            location = ConvertLocation(mapPoint, unitDisplayName, 0.01);
            break;
          case DisplayUnitsType.Millimeters:
            location = ConvertLocation(mapPoint, unitDisplayName, 0.001);
            break;
          case DisplayUnitsType.Miles:
            location = ConvertLocation(mapPoint, unitDisplayName, 1609);
            break;
          case DisplayUnitsType.NauticalMiles:
            location = ConvertLocation(mapPoint, unitDisplayName, 1852);
            break;
          case DisplayUnitsType.Yards:
            location = ConvertLocation(mapPoint, unitDisplayName, 0.9144);
            break;
          case DisplayUnitsType.Feet:
            location = ConvertLocation(mapPoint, unitDisplayName, 0.3048);
            break;
          case DisplayUnitsType.Inches:
            location = ConvertLocation(mapPoint, unitDisplayName, 0.0254);
            break;
          case DisplayUnitsType.DecimalDegrees:
            // Hemisphere letters test for strictly positive values, so x = -3.5 gives "3.50°W" and
            // exactly 0 also gives W or S.
            location = $@"{Math.Abs(x):0.00}°{(x > 0 ? 'E' : 'W')}, {Math.Abs(y):0.00}°{(y > 0 ? 'N' : 'S')}";
            break;
          case DisplayUnitsType.DegreesMinutesSeconds:
          {
            // Casting truncates toward zero, e.g. x = 12.5125: d1 = 12, m1 = (int)(750.75 - 720) =
            // 30, s1 = 45045 - 43200 - 1800 = 45, giving 12°30′45.00″E; negative parts share one
            // sign, which Math.Abs removes.
            var d1 = (int)x;
            var m1 = (int)((x * 60) - (d1 * 60));
            var s1 = ((x * 3600) - (d1 * 3600) - (m1 * 60));

            var d2 = (int)y;
            var m2 = (int)((y * 60) - (d2 * 60));
            var s2 = ((y * 3600) - (d2 * 3600) - (m2 * 60));
            location = $@"{Math.Abs(d1)}°{Math.Abs(m1)}′{Math.Abs(s1):0.00}″{(x > 0 ? 'E' : 'W')}, {Math.Abs(d2)}°{Math.Abs(m2)}′{Math.Abs(s2):0.00}″{(y > 0 ? 'N' : 'S')}";
            break;
          }

          case DisplayUnitsType.DegreesDecimalMinutes:
          {
            var d1 = (int)x;
            // Same degree split with fractional minutes kept, e.g. x = 12.5125 gives 12°30.75′.
            var m1 = ((x * 60) - (d1 * 60));

            var d2 = (int)y;
            var m2 = ((y * 60) - (d2 * 60));

            location = $@"{Math.Abs(d1)}°{Math.Abs(m1):0.00}′{(x > 0 ? 'E' : 'W')}, {Math.Abs(d2)}°{Math.Abs(m2):0.00}′{(y > 0 ? 'N' : 'S')}";
            break;
          }

          case DisplayUnitsType.MilitaryGridReference:
          {
            // The ArcGIS notation string is followed by the enum name as a label.
            var coordinate = mapPoint.ToGeoCoordinateString(new ToGeoCoordinateParameter(GeoCoordinateType.MGRS));
            location = $@"{coordinate}, {unitDisplayName}";
            break;
          }
          case DisplayUnitsType.USNationalGrid:
          {
            // Same call shape as UTM below; only the first boolean argument differs.
            var coordinate = mapPoint.ToGeoCoordinateString(new ToGeoCoordinateParameter(GeoCoordinateType.USNG, ToGeoCoordinateMode.Default, 5, false, true));
            location = $@"{coordinate}, {unitDisplayName}";
            break;
          }
          case DisplayUnitsType.UTM:
          {
            var coordinate = mapPoint.ToGeoCoordinateString(new ToGeoCoordinateParameter(GeoCoordinateType.UTM, ToGeoCoordinateMode.Default, 5, true, true));
            location = $@"{coordinate}, {unitDisplayName}";
            break;
          }
          case DisplayUnitsType.SpatialReference:
            // Uses the reference given to SetUnits; if SingletonHolder23012.ToSpatialReference
            // yields null, location stays empty.
            var sr = SingletonHolder23012.ToSpatialReference(SpatialReference);
            if (sr != null)
            {
              mapPoint = (MapPoint)GeometryExtensions.Project(mapPoint, sr);
              x = mapPoint.X;
              y = mapPoint.Y;
              var unit = sr.Unit;
              var unitName = unit?.Name;
              // Falls back to the reference's own name when its unit has no usable name.
              if (string.IsNullOrWhiteSpace(unitName))
                unitName = sr.Name;
              location = $@"{Math.Abs(x):0.00}{(x > 0 ? 'E' : 'W')}, {Math.Abs(y):0.00}{(y > 0 ? 'N' : 'S')}, {unitName}";
            }
            break;
          case DisplayUnitsType.Unknown:
            // Prints raw map coordinates with hemisphere letters and the enum name.
            location = $@"{Math.Abs(x):0.00}{(x > 0 ? 'E' : 'W')}, {Math.Abs(y):0.00}{(y > 0 ? 'N' : 'S')}, {unitDisplayName}";
            break;
        }
        // The setter raises PropertyChanged even when the text is unchanged.
        Location = location;
      }
    }

    /// <summary>
    /// Last point from SetPoint, kept so SetUnits can recompute the text.
    /// </summary>
    private Point? _point;

    private string _location;

    /// <summary>
    /// Gets the text of the current location.
    /// </summary>
    public string Location
    {
        get => _location;
        private set
        {
            _location = value;
            OnPropertyChanged(nameof(Location));
        }
    }

    /// <summary>
    /// Returns an empty string unless the point is projected; otherwise each coordinate goes to
    /// meters through the reference's linear unit and is then divided by the factor, e.g. 1000 ft
    /// becomes 304.8 m, shown as "304.80" for Meters.
    /// </summary>
    private static string ConvertLocation(MapPoint mapPoint, string? unitDisplayName, double conversionFactor)
    {
      var x = mapPoint.X;
      var y = mapPoint.Y;
      var spatialReference = mapPoint.SpatialReference;
      if (spatialReference == null || !spatialReference.IsProjected)
        return "";

      var linearUnit = (LinearUnit)spatialReference.Unit;
      x = linearUnit.ConvertToMeters(x) / conversionFactor;
      y = linearUnit.ConvertToMeters(y) / conversionFactor;
      return $@"{x:0.00} {y:0.00} {unitDisplayName}";
    }

    private void OnPropertyChanged(string? propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
