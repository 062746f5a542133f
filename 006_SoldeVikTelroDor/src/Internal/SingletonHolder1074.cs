namespace SoldeVik.TelroDor.Internal
{
    internal static class SingletonHolder1074
    {
        public static Vector2D Perpendicular(Vector2D vector, bool counterClockwise) => counterClockwise ? new Vector2D { X = -vector.Y, Y = vector.X } : new Vector2D { X = vector.Y, Y = -vector.X };
    }
}
