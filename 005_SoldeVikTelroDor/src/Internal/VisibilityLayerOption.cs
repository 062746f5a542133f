using System;
using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Option that copies whether a layer draws.
  /// </summary>
  internal sealed class VisibilityLayerOption : MapPropertyBase
  {
    private const string ValueKey = "VALUE";

    private bool _value;
    private bool _initialValue;

    public VisibilityLayerOption() : base("visibility")
    {
    }

    public override string Caption => TelroDor.Properties.Resources.CapVisibility;

    public override bool CanSelect(MapMember mapMember) => mapMember is Layer;

    public override bool CanHandle_ChangeSet(MapMember mapMember) => mapMember is Layer;

    public override bool CanDelete(MapMember mapMember) => mapMember is Layer && !IsInstant;

    protected override bool IsSupported(MapMember mapMember)
    {
      if (mapMember is not Layer layer)
      {
        return false;
      }

      layer.SetVisibility(_value);
      return true;
    }

    protected override void Detach(MapMember mapMember)
    {
      if (mapMember is Layer layer)
      {
        _initialValue = layer.IsVisible;
      }
    }

    protected override void RestorePreviousState(MapMember mapMember)
    {
      if (mapMember is Layer layer)
      {
        layer.SetVisibility(_initialValue);
      }
    }

    protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> values)
    {
      if (mapMember is not Layer layer)
      {
        return false;
      }

      _value = layer.IsVisible;
      return AddToPropertyset(values, ValueKey, _value);
    }

    protected override bool ApplyValues(IReadOnlyDictionary<string, object> values)
    {
      if (!values.TryGetValue(ValueKey, out object value) || value is not bool typed)
      {
        return false;
      }

      _value = typed;
      return true;
    }

    protected override void ClearState()
    {
      _value = CreateDefault<bool>();
      _initialValue = CreateDefault<bool>();
      base.ClearState();
    }
  }
}
