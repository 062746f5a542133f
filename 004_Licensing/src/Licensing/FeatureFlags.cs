/*
 * The low bits hold an edition number from 1 to 6, with All as 7. Reporting, Export, Api and
 * Support are separate bits from 16 upward.
 */
using System;

namespace Licensing
{
    [Flags]
    internal enum FeatureFlags
    {
        All = 7,

        None = 0,

        Basic = 1,

        Standard = 2,

        /// <summary>
        /// Three equals Basic | Standard, so a HasFlag(Basic) check also succeeds for Professional.
        /// </summary>
        Professional = 3,

        Enterprise = 4,

        Trial = 5,

        Extended = 6,

        Reporting = 16,

        Export = 32,

        Api = 64,

        Support = 128
    }
}
