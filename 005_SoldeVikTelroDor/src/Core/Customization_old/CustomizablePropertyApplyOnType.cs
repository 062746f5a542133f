/*
 * Members take the implicit values 0, 1 and 2, in declaration order.
 */
namespace SoldeVik.TelroDor.Core.Customization_old
{
    using System;

    [Serializable]
    public enum CustomizablePropertyApplyOnType
    {
        ToolRestart,
        ArcMapRestart,
        OpenOrNewDocument
    }
}
