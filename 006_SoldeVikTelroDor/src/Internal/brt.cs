namespace SoldeVik.TelroDor.Internal
{
    internal static class brt
    {
        public static void qem(StyleDefinition style, BalloonStyle balloonStyle) => style.BalloonStyle = balloonStyle;
    }
}
