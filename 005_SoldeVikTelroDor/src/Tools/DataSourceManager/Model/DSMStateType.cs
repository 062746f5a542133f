/*
 * Defines four states; the default, zero, is Valid, so unset values read as Valid.
 */
namespace SoldeVik.TelroDor.Tools.DataSourceManager.Model
{
    public enum DSMStateType
    {
        Valid,
        Invalid,
        Changed,
        Search
    }
}
