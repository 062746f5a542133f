/*
 * The protection data the licence service keeps beside a licence: the date its day limits count from.
 */
using System;

namespace ObriNo.Licensing.Core
{
    public class ProtectionData
    {
        internal ProtectionData(DateTime? expirationDate)
        {
            this.ExpirationDate = expirationDate;
        }

        public DateTime? ExpirationDate { get; }
    }
}
