/*
 * Wraps a license record and its protection data, exposing typed fields read from numbered slots
 * of the record and working out how much usage time remains. Most field getters turn a failing
 * read or cast into null, false or a default, so callers see a missing field as absent. The
 * remaining-time properties combine those fields with the protection expiration date and the
 * current UTC time, and UsageType selects which calculation applies. Install, Uninstall, SetState
 * and the Update methods pass the record to LicenseManager, while licenseState keeps the resulting
 * state on this object.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics;
using SoldeVik.TelroDor;

namespace ObriNo.Licensing.Core
{
    /// <summary>
    /// Represents a software license. License object can be creared by LicenseManager class only
    /// </summary>
    public partial class License : IDisposable
    {
        /// <summary>
        /// Record that backs every field getter through its integer indexer and that also performs
        /// verification, encoding, serialization and disposal.
        /// </summary>
        private _License licenseData;
        /// <summary>
        /// Protection data whose ExpirationDate feeds the remaining-time calculations; it is also
        /// passed to LicenseManager when writing or updating.
        /// </summary>
        private _LicenseProtection protection;
        /// <summary>
        /// Local state, changed by Install, SetState and __SetState and exposed through State.
        /// </summary>
        private LicenseState licenseState;
        /// <summary>
        /// Internal, so other code gets instances only through this assembly, and the constructor
        /// takes all three parts without checking them.
        /// </summary>
        internal License(_License license, _LicenseProtection licenseProtection, LicenseState state)
        {
            licenseData = license;
            protection = licenseProtection;
            licenseState = state;
        }

        /// <summary>
        /// using this method you should manage runtime license for each application you support
        /// </summary>
        public void Open(string appName, byte[] publicKey,  LicenseScheme scheme)
        {
            // Only the scheme's emef value is forwarded; the record does the actual work.
            licenseData.Open(appName, publicKey, scheme.emef);
        }
  

        /// <summary>
        /// License protection data
        /// </summary>
        public ProtectionData ProtectionData
        {
            get
            {
                return protection;
            }
        }

        public override int GetHashCode()
        {
            // Hashes by GlobalId, so two instances wrapping records with the same id hash the
            // same.
            return GlobalId.GetHashCode();
        }
        internal _License _License { get { return licenseData; } }

        /// <summary>
        /// Verification result used as a gate: the time calculations return zero and Install
        /// returns false when it fails.
        /// </summary>
        private bool ensureCryptoHash() => licenseData.Verify();

        /// <summary>
        /// license unique id
        /// </summary>
        public Guid GlobalId
        {
            get
            {
                return licenseData.GlobalId;
            }
        }

        #region Parameters

        /// <summary>
        /// Gets data from license cryptographic area*
        /// </summary>
        public object this[int id]
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    // Any exception from the record's indexer, such as an unknown id, is swallowed
                    // and reported as null.
                    return licenseData[id];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// License user name
        /// </summary>
        public string User
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    // The "as" cast gives null for a non-string value, and the catch gives null
                    // when the read itself throws.
                    return licenseData[1] as string;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// License expiration date. Null if license is perpetual
        /// </summary>
        public DateTime? ExpirationDate
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    // The nullable cast throws for a stored value of another type, and that case
                    // also ends up as null.
                    return (DateTime?)licenseData[2];
                }
                
                catch 
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Maximum allowed activations number for floating license
        /// </summary>
        public int? MaxActivations
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (int?)licenseData[3];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Maximum allowed days per day of using for archive license
        /// </summary>
        public int? DayLimit
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (int?)licenseData[4];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// License creation date
        /// </summary>
        public DateTime? CreationDate
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (DateTime?)licenseData[5];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// License activation date
        /// </summary>
        public DateTime? ActivationDate
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (DateTime?)licenseData[6];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// License activation limit (for perpetual license)
        /// </summary>
        public int? ActivationLimit
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (int?)licenseData[7];
                }
                catch
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Get product name
        /// </summary>
        public string Product
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return licenseData[8] as string;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets license type
        /// </summary>
        public LicenseType Type
        {
            get
            {
                // Unlike the other getters this one has no catch, so a failing read or cast of
                // slot 9 propagates to the caller.
                return (LicenseType)licenseData[9];
            }
        }

        /// <summary>
        /// Company of license owner
        /// </summary>
        public string Company
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return licenseData[10] as string;
                }
                catch
                {
                    return null;
                }
            }
        }

        public bool UseExpirationDate
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    // Reports false both when slot 11 is false and when it cannot be read as a
                    // bool.
                    return (bool)licenseData[11];
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Required host ID. The license will ot work on hosts with another id
        /// </summary>
        public int? HostID
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (int?)licenseData[12];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Verifies is licences HostRestricted feature is activated
        /// </summary>
        public bool NeedHostID
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (bool)licenseData[13];
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Software registration maintenance expiration date
        /// </summary>
        public DateTime? MaintenanceExpirationDate
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (DateTime?)licenseData[15];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Number of additional days granted to licensee for usage of the product. 
        /// This number should be added to "days left" value shown to user.
        /// </summary>
        public int? ExtraDays
        {
            [DebuggerHidden]
            get
            {
                try
                {
                    return (int?)licenseData[18];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Raw remaining time before clamping: null when the end lies more than 3650 days ahead,
        /// TimeSpan.MinValue when the start-date check fails, and TimeSpan.Zero when verification
        /// fails. DaysLeft and ExtraDaysLeftByUsageType both build on it.
        /// </summary>
        TimeSpan? DaysByCreationActivationExpiration
        {
            get
            {
                if (!ensureCryptoHash())
                    return TimeSpan.Zero;
                var productExpirationDate = protection.ExpirationDate;

                DateTime expirationDate;
                // Despite its name this variable collects the latest of the protection expiration
                // date, CreationDate and ActivationDate, so it starts at the smallest possible
                // value.
                DateTime activationDate = DateTime.MinValue;
                // Despite its name this variable collects the earliest end date from the limits
                // below, so it starts at the largest possible value and stays there if no limit
                // applies.
                DateTime creationDate = DateTime.MaxValue;

                expirationDate = productExpirationDate != null ? productExpirationDate.Value : DateTime.MinValue;

                if (activationDate < expirationDate)
                    activationDate = expirationDate;

                if (CreationDate != null)
                    if (activationDate < CreationDate.Value)
                    {
                        activationDate = CreationDate.Value;
                    }
                if (ActivationDate != null)
                {
                    if (activationDate < ActivationDate.Value)
                    {
                        activationDate = ActivationDate.Value;
                    }
                    // A negative ActivationLimit is ignored, so only zero or positive limits
                    // shorten the end date.
                    if (ActivationLimit != null && ActivationLimit.Value >= 0)
                    {
                        if (creationDate > ActivationDate.Value.AddDays(ActivationLimit.Value))
                            creationDate = ActivationDate.Value.AddDays(ActivationLimit.Value);
                    }
                }

                if (ExpirationDate != null)
                {
                    // ExpirationDate only counts as an end date when UseExpirationDate is also
                    // set.
                    if (UseExpirationDate)
                    {
                        if (creationDate > ExpirationDate.Value)
                            creationDate = ExpirationDate.Value;
                    }
                }

                // The day limit counts from the protection expiration date, not from activation;
                // e.g. protection date 5 days ahead and DayLimit 10 give an end 15 days ahead.
                if (DayLimit != null && DayLimit.Value >= 0)
                {
                    if (creationDate > expirationDate.AddDays(DayLimit.Value))
                        creationDate = expirationDate.AddDays(DayLimit.Value);
                }

                TimeSpan extra = new TimeSpan(1, 0, 0, 0);
                var now = DateTime.Now.ToUniversalTime();

                // The calculation only proceeds when the latest start date is no more than one day
                // before now; with a start 5 days ahead and end 15 days ahead this returns about
                // 15 days.
                if (activationDate >= (now - extra))
                {
                    var days = creationDate.Subtract(now);
                    // An end still at DateTime.MaxValue lands here, so a license with no end limit
                    // yields null.
                    if (days.TotalDays > 3650)
                        return null;
                    else
                        return days;
                }
                return TimeSpan.MinValue;
            }

        }
        /// <summary>
        /// Verifies license and returns remaining license working days
        /// </summary>
        public TimeSpan? DaysLeft
        {

            get
            {
                // Null passes through unchanged, and any negative value, including
                // TimeSpan.MinValue, becomes zero.
                var daysLeft = DaysByCreationActivationExpiration;
                if (daysLeft == null)
                    return daysLeft;
                if (daysLeft < TimeSpan.Zero)
                    return TimeSpan.Zero;
                return daysLeft;
            }
        }

        /// <summary>
        /// Internal variant that skips verification and the start-date check and returns the
        /// unclamped distance from now to the earliest end date.
        /// </summary>
        internal TimeSpan _DaysLeft
        {
            get
            {
                // A fixed fallback date replaces a missing protection expiration date, so DayLimit
                // still has a base to count from.
                DateTime expirationDate;
                if (protection.ExpirationDate != null)
                    expirationDate = protection.ExpirationDate.Value;
                else
                    expirationDate = new DateTime(2000, 1, 1);

                DateTime baseDate = DateTime.MaxValue;

                if (ActivationDate != null)
                {
                    if (ActivationLimit != null && ActivationLimit.Value >= 0)
                    {
                        if (baseDate > ActivationDate.Value.AddDays(ActivationLimit.Value))
                            baseDate = ActivationDate.Value.AddDays(ActivationLimit.Value);
                    }
                }
                if (ExpirationDate != null)
                {
                    if (UseExpirationDate)
                    {
                        if (baseDate > ExpirationDate.Value)
                            baseDate = ExpirationDate.Value;
                    }
                }
                if (DayLimit != null && DayLimit.Value >= 0)
                {
                    if (baseDate > expirationDate.AddDays(DayLimit.Value))
                        baseDate = expirationDate.AddDays(DayLimit.Value);
                }

                var now = DateTime.Now.ToUniversalTime();
                // With no applicable limit baseDate stays at DateTime.MaxValue, giving a very
                // large positive span.
                return baseDate.Subtract(now);

            }
        }

        /// <summary>
        /// True if license is expired
        /// </summary>
        public bool Expired
        {
            get
            {
                // A null remaining time counts as not expired, while zero, including the zero
                // produced for usage type None, counts as expired.
                var daysLeft = DaysLeftByUsageType;
                var zero = TimeSpan.Zero;
                if (daysLeft == null)
                    return false;
                return (daysLeft.Value <= zero);

            }
        }
        #endregion

        /// <summary>
        /// Install license on this computer. You should have the license storage folder writable
        /// </summary>
        public bool Install(LicenseStorage storage = LicenseStorage.Undefined)
        {
            bool result = false;
            // Verification runs before anything is written, so a failing record is never passed to
            // WriteLicense.
            if (!ensureCryptoHash())
                return false;
            try
            {
                // The host check runs before writing, but its result does not stop the write.
                __Prepare();
             
                // Any exception from writing is caught below, leaving the state unchanged and
                // returning false.
                LicenseManager.Instance.WriteLicense(protection, licenseData, (LicenseStorage)storage );
                licenseState = LicenseState.Ready;
                result = true;

            }
            catch
            {
                result = false;
            }
            return result;

        }
        /// <summary>
        /// Uninstall license from this computer
        /// </summary>
        public bool Uninstall()
        {
            __Prepare();
            // Returns whatever LicenseManager.RemoveLicense reports; licenseState is not changed
            // here.
            return LicenseManager.RemoveLicense(this);
        }

        public LicenseState State 
        {
            get { return licenseState; }
        }

        /// <summary>
        /// Changes license properties. Needed to stretch trial, suspend and other purposes
        /// </summary>
        public bool SetState( LicenseState state)
        {
            var s = state;

            // Ready is applied through LicenseManager only when IsFloatingEmpty holds, using a key
            // generated for this license.
            if (s == LicenseState.Ready)
            {
                if (LicenseManager.IsFloatingEmpty(this))
                {
                    return LicenseManager.LicenseStateUpdate(this, LicenseManager.GenerateStateKey(this));
                }
            }
            else if (state == LicenseState.Deny)
            {

                // Deny is purely local: it changes licenseState without contacting LicenseManager
                // and always succeeds.
                licenseState = LicenseState.Deny;
                return true;
            }
            // Reached for every other requested state and for Ready when IsFloatingEmpty is false.
            return false;

        }

        internal void __SetState(LicenseState state)
        {
            licenseState = state;
        }

        /// <summary>
        /// Host check: true when the license is not host-restricted, false when it is restricted
        /// but carries no HostID, otherwise whether HostID equals LicenseManager.GetHostID().
        /// </summary>
        private bool __Prepare( )
        {
            if (!NeedHostID)
                return true;

            if (HostID == null)
                return false;

            return HostID.Value == LicenseManager.GetHostID();
        }

        /// <summary>
        /// Encrypts data using cryptographic area of the license
        /// </summary>
        public byte[] Encode(byte[] data)
        {
            return licenseData.Encode(data);
        }
        #region IDisposable Members

        public void Dispose()
        {
            licenseData.Dispose();
        }

        #endregion

        #region UPDATE
        public string LicenseCode
        {
            get {
                // Serializes the record and encodes it as Base64 text.
                return Convert.ToBase64String(licenseData.Serialize());
            }
        }
        /// <summary>
        /// Update license
        /// </summary>
        public License Update()
        {
            // A null host selects the direct update path in UpdateImpl, so the port value is not
            // used.
            return UpdateImpl(null, 0);
        }
        /// <summary>
        /// Update license
        /// </summary>
        public License Update(string proxyHost, int proxyPort)
        {
            return UpdateImpl( proxyHost, proxyPort);
        }

        public License UpdateImpl(string host, int port)
        {
            License updated = null;
            var guid = GlobalId;
            // Key for the rate limit, built from the GlobalId text plus a fixed suffix, and used
            // both for the check and the later LicenseManager.CHV call.
            var xqury = guid.ToString() + "" + "§";
            // Returns this unchanged, without any update call, when LicenseManager.IsCheckDue
            // reports that the 12-hour interval for this key has not yet passed.
            if (!LicenseManager.IsCheckDue(xqury, TimeSpan.FromHours(12)))
                return this;
            if (!String.IsNullOrEmpty(host))
            {
                guid = GlobalId;

                // A non-empty host sends the proxy host and port along with the GlobalId and
                // protection data.
                updated = LicenseManager.DisplayBrokenProtection(guid.ToString(), protection, host, port);
            }
            else
            {
                guid = GlobalId;
                updated = LicenseManager.__UpdateLicense(guid.ToString(), protection);
            }
            // Runs after either update call whether or not a license came back; an exception from
            // an update call propagates and skips it.
            LicenseManager.CHV(xqury);
            if (updated != null)
            {
                // A returned license is only accepted when its GlobalId matches this one;
                // otherwise this license is kept.
                if (updated.GlobalId == GlobalId)
                {
                    // The old license is removed only after the new one installs to local storage,
                    // but the new object is returned even if installing failed.
                    var res = LicenseManager.InstallLicense(updated, LicenseStorage.Local);
                    if (res == true)
                        LicenseManager.RemoveLicense(this);
                    return updated;
                }
            }
            return this;
        }
        #endregion
        private TimeSpan MaintenanceDaysLeftNonCached
        {
            get
            {

                // Like DaysByCreationActivationExpiration, a failed verification reports zero time
                // left.
                if (!ensureCryptoHash())
                    return TimeSpan.Zero;

                var productMaintenanceExpirationDate = MaintenanceExpirationDate;

                if (productMaintenanceExpirationDate != null)
                {
                    // One extra day is added after the end date, so a maintenance date exactly two
                    // days ahead gives about three days.
                    return productMaintenanceExpirationDate.Value.ToUniversalTime() - DateTime.UtcNow + TimeSpan.FromDays(1);
                }
                else
                    return TimeSpan.MinValue;
            }
        }

        public TimeSpan MaintenanceDaysLeft
        {

            get
            {
                // TimeSpan.MinValue from a missing maintenance date and any other negative value
                // become zero here.
                var res = MaintenanceDaysLeftNonCached;
                if (res >= TimeSpan.Zero)
                    return res;
                else
                    return TimeSpan.Zero;

            }
        }

        public ComponentUsage GetComponentUsage(string component)
        {
            try
            {
                // The record's value is cast to ComponentUsage, and any exception, such as an
                // unknown component, gives None.
                return (ComponentUsage)licenseData._GetComponentUsage(component);
            }
            catch
            {
                return ComponentUsage.None;
            }
        }

        public LicenseUsageType UsageType
        {
            get
            {
                try
                {
                    // The boxed value is unboxed to int before converting to the enum, so a value
                    // of another type throws and falls into the catch.
                    return (LicenseUsageType)(int)licenseData[17];
                }
                catch
                {
                    // Fallback when slot 17 cannot be read: Demo maps to Trial and every other
                    // type maps to Perpetual; a failing read of Type propagates from here.
                    switch (Type)
                    {
                        case LicenseType.Demo: return LicenseUsageType.Trial;
                        case LicenseType.Floating: return LicenseUsageType.Perpetual;
                        default: return LicenseUsageType.Perpetual;
                    }
                }
            }
        }

        public LicenseStorage Storage
        {
            get
            {
                // Storage is looked up by LicenseManager from the record rather than stored on
                // this object.
                return (LicenseStorage)  LicenseManager.GetStorage(licenseData);
            }
        }

        public string PurchasingUid
        {
            get
            {
                try
                {
                    // A direct cast, so a non-string value throws and is reported as null like a
                    // missing one.
                    return (string)licenseData[19];
                }
                catch
                {
                    return null;
                }
            }
        }

        public TimeSpan? DaysLeftByUsageType
        {
            get
            {
                // Chooses the time source used by Expired: time-based usage types use DaysLeft,
                // Subscription uses maintenance time.
                switch (UsageType)
                {
                    // None always reports zero, which makes Expired true.
                    case LicenseUsageType.None:
                        return TimeSpan.Zero;
                    case LicenseUsageType.Perpetual:
                    case LicenseUsageType.Trial:
                        return DaysLeft;

                    case LicenseUsageType.Subscription:
                        // Never null for Subscription, so an absent maintenance date shows as zero
                        // rather than unlimited.
                        return MaintenanceDaysLeft;
                    default:
                        return DaysLeft;
                }
            }
        }

        public TimeSpan? ExtraDaysLeftByUsageType
        {
            get
            {


                // Same choice as DaysLeftByUsageType, but ExtraDays is added to the raw value
                // before clamping, so licensees get extra time only once the normal time has run
                // out.
                switch (UsageType)
                {

                    case LicenseUsageType.None: return TimeSpan.Zero;
                    case LicenseUsageType.Perpetual:
                    case LicenseUsageType.Trial:
                        // The raw value is used here, because a clamped zero would hide how far
                        // past the end the license already is.
                        var subValue = DaysByCreationActivationExpiration;
                        var extraDays = ExtraDays;
                        if (subValue.HasValue)
                        {
                            if (extraDays != null)
                            {
                                // ExtraDays only applies to a negative value; e.g. raw -2 days
                                // with ExtraDays 5 gives 3 days, while a positive raw value is
                                // returned as is.
                                if (subValue < TimeSpan.Zero)
                                    subValue = subValue + TimeSpan.FromDays(extraDays.Value);
                            }
                        }
                        // A null raw value fails this comparison and ends as zero, unlike
                        // DaysLeft, which passes null through; TimeSpan.MinValue plus any day
                        // count stays negative and also ends as zero.
                        if (subValue >= TimeSpan.Zero)
                        {
                            return subValue;
                        }
                        return TimeSpan.Zero;
                    case LicenseUsageType.Subscription:
                        // The raw maintenance value is needed here, because the clamped
                        // MaintenanceDaysLeft would never be negative.
                        var mdl = this.MaintenanceDaysLeftNonCached;
                        var hi  = ExtraDays;
                        if( hi != null )
                        if (mdl < TimeSpan.Zero)
                        {
                            // As above, extra days only lift a negative maintenance value; a
                            // missing maintenance date stays far below zero and results in zero.
                            mdl = mdl.Add(TimeSpan.FromDays( hi.Value));
                        }
                        return mdl >= TimeSpan.Zero ? mdl : TimeSpan.Zero;
                    default:
                        return TimeSpan.Zero;
                }
            }
        }

     
    }
}
