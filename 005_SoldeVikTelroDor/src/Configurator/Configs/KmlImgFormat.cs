/*
 * Lists the two image formats, with fixed Description text rather than resource keys.
 */
namespace SoldeVik.TelroDor.Configurator.Configs
{
    using System;
    using System.ComponentModel;

    [Serializable]
    public enum KmlImgFormat
    {
        [Description("PNG")]
        Png = 0,
        [Description("JPEG")]
        Jpeg = 1,
    }
}
