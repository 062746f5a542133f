/*
 * Holds one selectable flag for feature layers and applies it to them. ReadValues copies a layer's
 * current selectability into _selectableValue and into the property set under VALUE. ApplyValues
 * replaces the flag from a property set, and IsSupported writes it to the layer. Detach records
 * the layer's state first so RestorePreviousState can put it back, and ClearState resets both
 * flags.
 */
using ArcGIS.Desktop.Mapping;
using System.Collections.Generic;
using System;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Option that makes feature layers of a map selectable or non-selectable.
  /// </summary>
  internal sealed class SelectableLayerOption : MapPropertyBase
  {
    #region Constants

    public const string SelectableKey = "SELECTABLE";
    protected const String ValueKey = "VALUE";

    #endregion

    #region PrivateVariables

    private bool _selectableValue;
    private bool _initialSelectableState;

    #endregion

    public SelectableLayerOption() : base("selectablelayers")
    {
    }

    #region Overrides
    public override string Caption => TelroDor.Properties.Resources.CapSelectAll;

    public override bool CanSelect(MapMember mapMember) => mapMember is FeatureLayer;

    public override bool CanHandle_ChangeSet(MapMember mapMember) => mapMember is FeatureLayer;

    /// <summary>
    /// Deletion is refused while IsInstant is true, even for feature layers.
    /// </summary>
    public override bool CanDelete(MapMember mapMember) => mapMember is FeatureLayer && !IsInstant;

    protected override bool IsSupported(MapMember mapMember)
    {
      if (mapMember is not FeatureLayer featureLayer)
      {
        return false;
      }

      // The stored flag is written to the layer here. Whatever ReadValues, ApplyValues or
      // ClearState last left in _selectableValue is what gets applied.
      featureLayer.SetSelectable(_selectableValue);

      return true;
    }

    protected override void Detach(MapMember mapMember)
    {
      if (mapMember is not FeatureLayer layer)
      {
        return;
      }

      // Only feature layers are recorded; for other members the earlier snapshot stays in place.
      _initialSelectableState = layer.IsSelectable;
    }

    protected override void RestorePreviousState(MapMember mapMember)
    {
      if (mapMember is not FeatureLayer layer)
      {
        return;
      }

      layer.SetSelectable(_initialSelectableState);
    }

    protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> setValues)
    {
      if (mapMember is not FeatureLayer featureLayer)
      {
        return false;
      }

      _selectableValue = featureLayer.IsSelectable;

      _ = AddToPropertyset(setValues, ValueKey, _selectableValue);

      return true;
    }

    protected override bool ApplyValues(IReadOnlyDictionary<string, object> parameters)
    {
      try
      {
        // A missing key or a non-bool value throws, is logged and returns false, and the old flag
        // is kept.
        _selectableValue = (bool)parameters[ValueKey];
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
      _selectableValue = CreateDefault<bool>();
      _initialSelectableState = CreateDefault<bool>();
      base.ClearState();
    }

    #endregion
  }
}
