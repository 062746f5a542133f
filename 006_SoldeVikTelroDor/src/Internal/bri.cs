namespace SoldeVik.TelroDor.Internal
{
    internal static class bri
    {
        public static void qdq(BalloonStyle style, string text) => style.Text = text;
    }
}
