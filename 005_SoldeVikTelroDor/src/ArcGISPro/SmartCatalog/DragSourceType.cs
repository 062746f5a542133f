/*
 * Enumerates three drag origins: current panel, other panel, or outside.
 */
namespace SoldeVik.TelroDor.ArcGISPro.SmartCatalog
{
  using System;

    [Serializable]
    public enum DragSourceType
    {
        CurrentPanel,
        OtherPanel,
        Outside,
    }
}
