/*
 * Holds a show-popups flag for map layers and applies it through MapUtilities. ReadValues copies
 * the member's current flag into the property set under VALUE, and ApplyValues takes a new flag
 * from a set. IsSupported writes that flag, and Detach saves the earlier one so
 * RestorePreviousState can reapply it. ClearState resets both flags.
 */
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Toggles the "Show popups" property
  /// </summary>
  internal sealed class ShowMapPopupsOption : MapPropertyBase
  {
    #region Constants

    public const string ShowPopupsKey = "SHOW_MAP_POPUPS";
    protected const string ValueKey = "VALUE";

    #endregion

    #region PrivateVariables

    private bool _showPopupsValue;
    private bool _initialShowPopupsValue;

    #endregion

    public ShowMapPopupsOption() : base("showpopups")
    {
    }

    #region Overrides

    public override string Caption => Properties.Resources.CapShowPopups;

    public override bool CanSelect(MapMember mapMember) => mapMember is Layer;

    public override bool CanHandle_ChangeSet(MapMember mapMember) => mapMember is Layer;

    public override bool CanDelete(MapMember mapMember) => mapMember is Layer;

    protected override bool IsSupported(MapMember mapMember)
    {
      // Unlike the Can* checks, this method makes no type test. Any map member is passed to
      // MapUtilities, and the method always reports true.
      MapUtilities.SetShowPopups(mapMember, _showPopupsValue);

      return true;
    }

    protected override void Detach(MapMember mapMember) => _initialShowPopupsValue = MapUtilities.GetShowPopups(mapMember);

    protected override void RestorePreviousState(MapMember mapMember) => MapUtilities.SetShowPopups(mapMember, _initialShowPopupsValue);

    protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> setValues)
    {
      _showPopupsValue = MapUtilities.GetShowPopups(mapMember);

      _ = AddToPropertyset(setValues, ValueKey, _showPopupsValue);

      return true;
    }

    protected override bool ApplyValues(IReadOnlyDictionary<string, object> parameters)
    {
      try
      {
        // A missing key or a non-bool value is logged and returns false, and the previous flag is
        // kept.
        _showPopupsValue = (bool) parameters[ValueKey];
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
      _showPopupsValue = CreateDefault<bool>();
      _initialShowPopupsValue = CreateDefault<bool>();
      base.ClearState();
    }

    #endregion
  }
}
