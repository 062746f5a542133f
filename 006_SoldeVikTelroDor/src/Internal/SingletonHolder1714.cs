using System;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1714
    {
        public static void CopyPoints(Vector2D[] source, Vector2D[] target, int count) => Array.Copy(source, target, count);
    }
}
