/*
 * Holds a show-map-tips flag for layers and applies it by editing the layer definition. Each
 * access fetches the definition with GetDefinition and reads or changes it through MapUtilities.
 * When it changes the flag, it writes the definition back with SetDefinition. Detach saves the
 * flag beforehand so RestorePreviousState can reapply it, ApplyValues sets the value that
 * IsSupported writes, and ClearState resets both flags.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Toggle option that sets the show map tips property
  /// </summary>
  internal sealed class ShowMapTipsOption : MapPropertyBase
  {
    #region Constants

    public const string ShowTipsKey = "SHOW_MAP_TIPS";
    protected const string ValueKey = "VALUE";

    #endregion

    #region PrivateVariables

    private bool _showMapTipsValue;
    private bool _initialShowMapTipsValue;

    #endregion

    public ShowMapTipsOption() : base("showmaptips")
    {
    }

    #region Overrides

    public override string Caption => TelroDor.Properties.Resources.CapShowMapTips;

    public override bool CanSelect(MapMember mapMember) => mapMember is Layer;

    public override bool CanHandle_ChangeSet(MapMember mapMember) => mapMember is Layer;

    public override bool CanDelete(MapMember mapMember) => mapMember is Layer;

    protected override bool IsSupported(MapMember mapMember)
    {
      var layer = mapMember as Layer;
      if (layer is null)
      {
        return false;
      }

      var baseLayer = layer.GetDefinition();
      MapUtilities.SetShowMapTips(baseLayer, _showMapTipsValue);
      // The edited definition is passed back with SetDefinition so the layer takes on the new
      // flag.
      layer.SetDefinition(baseLayer);

      return true;
    }

    protected override void Detach(MapMember mapMember)
    {
      if (mapMember is not Layer layer)
      {
        return;
      }

      // Only reads the definition; nothing is written back here.
      var baseLayer = layer.GetDefinition();

      _initialShowMapTipsValue = MapUtilities.GetShowMapTips(baseLayer);
    }

    protected override void RestorePreviousState(MapMember mapMember)
    {
      if (mapMember is not Layer layer)
      {
        return;
      }

      var baseLayer = layer.GetDefinition();

      MapUtilities.SetShowMapTips(baseLayer, _initialShowMapTipsValue);
      layer.SetDefinition(baseLayer);
    }

    protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> setValues)
    {
      var layer = mapMember as Layer;
      if (layer is null)
      {
        return false;
      }

      // Non-layer members have already returned false, so the property set is left untouched for
      // them.
      _showMapTipsValue = MapUtilities.GetShowMapTips(layer.GetDefinition());

      _ = AddToPropertyset(setValues, ValueKey, _showMapTipsValue);

      return true;
    }

    protected override bool ApplyValues(IReadOnlyDictionary<string, object> parameters)
    {
      try
      {
        // A missing or non-bool VALUE entry is logged and returns false, and the flag keeps its
        // old value.
        _showMapTipsValue = (bool) parameters[ValueKey];
        return true;
      }

      catch (Exception ex)
      {
        Log.Exception(ex);
      }

      return false;
    }
 
    protected override void ClearState()
    {
      _showMapTipsValue = CreateDefault<bool>();
      _initialShowMapTipsValue = CreateDefault<bool>();
      base.ClearState();
    }

    #endregion
  }
}
