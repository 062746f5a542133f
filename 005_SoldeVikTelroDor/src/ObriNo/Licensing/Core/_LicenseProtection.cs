/*
 * The protection data of one installed licence.
 */
using System;

namespace ObriNo.Licensing.Core
{
    internal sealed class _LicenseProtection : ProtectionData
    {
        internal _LicenseProtection(DateTime? expirationDate) : base(expirationDate)
        {
        }
    }
}
