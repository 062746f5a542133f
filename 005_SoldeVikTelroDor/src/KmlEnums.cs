/*
 * Two serializable enums of KML export options; each member carries a localized display name and
 * description, both looked up by key in the enum resource class.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor
{
  [Serializable]
  public enum KmlExtrudeByType
  {
    /// <summary>
    /// Value 0, so an unset KmlExtrudeByType field means no extrusion.
    /// </summary>
    [LocalizedDisplayName(typeof(Properties.EnumRes), "KmlExtrudeByType_DONT_EXTRUDE")]
    [LocalizedDescription(typeof(Properties.EnumRes), "KmlExtrudeByType_DONT_EXTRUDE_Description")]
    DONT_EXTRUDE = 0,

    [LocalizedDisplayName(typeof(Properties.EnumRes), "KmlExtrudeByType_FIELD")]
    [LocalizedDescription(typeof(Properties.EnumRes), "KmlExtrudeByType_FIELD_Description")]
    FIELD = 1,

    [LocalizedDescription(typeof(Properties.EnumRes), "KmlExtrudeByType_VALUE_Description")]
    [LocalizedDisplayName(typeof(Properties.EnumRes), "KmlExtrudeByType_VALUE")]
    VALUE = 2,
  }

  /// <summary>
  /// Value 0 is USE_3D_VIEW, so an unset field of this type selects the 3D view.
  /// </summary>
  [Serializable]
  public enum KmlUse3DViewType
  {
    /// <summary>
    /// Display name and description share one key here, so both resolve to the same resource
    /// string; the same holds for the member below.
    /// </summary>
    [LocalizedDescription(typeof(Properties.EnumRes), "KmlUse3DViewType_USE_3D_VIEW")]
    [LocalizedDisplayName(typeof(Properties.EnumRes), "KmlUse3DViewType_USE_3D_VIEW")]
    USE_3D_VIEW = 0,

    [LocalizedDescription(typeof(Properties.EnumRes), "KmlUse3DViewType_DONT_USE_3D_VIEW")]
    [LocalizedDisplayName(typeof(Properties.EnumRes), "KmlUse3DViewType_DONT_USE_3D_VIEW")]
    DONT_USE_3D_VIEW = 1,
  }
}
