/*
 * Unknown is 0, so an unset value is Unknown.
 */
namespace SoldeVik.TelroDor.Enums
{
    using System;

    [Serializable]
    public enum DomainValueType
    {
        Unknown = 0,
        Numeric = 1,
        Text = 2,
        Date = 3,
        DateOnly = 4,
        TimeOnly = 5,
    }
}
