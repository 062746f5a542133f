/*
 * Altitude modes run from 1 to 5, so zero names no member.
 */
namespace SoldeVik.KML
{
    internal enum AltitudeMode
    {
        ClampToGround = 1,        
        RelativeToGround,
        Absolute,
        RelativeToSeaFloor,
        ClampToSeaFloor
    }
}
