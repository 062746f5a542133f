/*
 * Orientation flag of an arc segment read from or written to the native engine: Absent is
 * clockwise, Present is counter-clockwise.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal enum Presence
    {
        Absent = 0,
        Present = 1
    }
}
