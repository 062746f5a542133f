/*
 * The mode value that QueryOptions and ExportOptions3 carry into the low bits of the native
 * header's flags word.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal enum ActivationMode
    {
        Auto = 0
    }
}
