using System;
using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Option that copies the transparency of a layer (percent).
  /// </summary>
  internal sealed class TransparencyLayerOption : MapPropertyBase
  {
    private const string ValueKey = "VALUE";

    private double _value;
    private double _initialValue;

    public TransparencyLayerOption() : base("transparency")
    {
    }

    public override string Caption => TelroDor.Properties.Resources.CapTransparency;

    public override bool CanSelect(MapMember mapMember) => mapMember is Layer;

    public override bool CanHandle_ChangeSet(MapMember mapMember) => mapMember is Layer;

    public override bool CanDelete(MapMember mapMember) => mapMember is Layer && !IsInstant;

    protected override bool IsSupported(MapMember mapMember)
    {
      if (mapMember is not Layer layer)
      {
        return false;
      }

      layer.SetTransparency(_value);
      return true;
    }

    protected override void Detach(MapMember mapMember)
    {
      if (mapMember is Layer layer)
      {
        _initialValue = layer.Transparency;
      }
    }

    protected override void RestorePreviousState(MapMember mapMember)
    {
      if (mapMember is Layer layer)
      {
        layer.SetTransparency(_initialValue);
      }
    }

    protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> values)
    {
      if (mapMember is not Layer layer)
      {
        return false;
      }

      _value = layer.Transparency;
      return AddToPropertyset(values, ValueKey, _value);
    }

    protected override bool ApplyValues(IReadOnlyDictionary<string, object> values)
    {
      if (!values.TryGetValue(ValueKey, out object value) || value is not double typed)
      {
        return false;
      }

      _value = typed;
      return true;
    }

    protected override void ClearState()
    {
      _value = CreateDefault<double>();
      _initialValue = CreateDefault<double>();
      base.ClearState();
    }
  }
}
