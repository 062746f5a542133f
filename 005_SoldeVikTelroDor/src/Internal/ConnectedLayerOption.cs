/*
 * Defines an option that holds no value of its own. It narrows the base class's delete, select and
 * change-set checks to map members whose connection status is Connected. Its read, apply, detach
 * and restore hooks do nothing, and the ones that return a value report success.
 */
using ArcGIS.Desktop.Mapping;
using System.Collections.Generic;

namespace SoldeVik.TelroDor.Internal
{
  /// <summary>
  /// Option that applies only to map members whose data source is connected
  /// </summary>
  internal class ConnectedLayerOption : MapPropertyBase
  {
    public ConnectedLayerOption(string actionId) : base(actionId)
    {
    }

    public override string Caption => Properties.Resources.CapDefaultGalleryItem;

    #region tests

    /// <summary>
    /// Each test needs both the base result and a Connected status. Because &amp;&amp;
    /// short-circuits, the status is read only when the base check passes.
    /// </summary>
    public override bool CanDelete(MapMember mapMember) => base.CanDelete(mapMember) && mapMember.ConnectionStatus == ConnectionStatus.Connected;
    public override bool CanSelect(MapMember mapMember) => base.CanSelect(mapMember) && mapMember.ConnectionStatus == ConnectionStatus.Connected;
    public override bool CanHandle_ChangeSet(MapMember mapMember) => base.CanHandle_ChangeSet(mapMember) && mapMember.ConnectionStatus == ConnectionStatus.Connected;

    #endregion

    #region methods

    protected override bool IsSupported(MapMember mapMember) => true;
    protected override bool ReadValues(MapMember mapMember, Dictionary<string, object> propertyset) => true;
    protected override bool ApplyValues(IReadOnlyDictionary<string, object> propertyset) => true;
    protected override void Detach(MapMember mapMember) { }
    protected override void RestorePreviousState(MapMember mapMember) { }

    #endregion
  }
}
