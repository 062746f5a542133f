namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder319
    {
        public static ArcGIS.Core.CIM.CIMColor plb(ColorStyle.Color color, bool grayOutWhite, bool whiteForBlack) => ColorExtensions.ToCimColor(color, grayOutWhite, whiteForBlack);
    }
}
