/*
 * Decides whether one more day of limited-licence use may be counted, and records each counted day
 * as a per-mode timestamp under a current-user registry key. CheckEligibility first checks the
 * licence checker's record, kind and restriction flag, and some registry flag values. It then
 * picks a value name and step array by processing mode and passes the checker's day count to
 * CountOff. CountOff compares the stored timestamp with today and, when the day counts, writes a
 * new one through SaveTimestamp. Timestamps are stored as whole 10-hour blocks since the 1970 UTC
 * start, and every registry access in an instance is serialized on one lock.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Win32;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Keeps usage timestamps in the registry and decides whether a further day of use may be counted.
    /// </summary>
    internal sealed class RegistryTimestampStore
    {
        /// <summary>
        /// Width of one stored time block; since only whole blocks are kept, a read-back time can
        /// be up to 600 minutes earlier than the moment it was stamped.
        /// </summary>
        private const int QUANTUM_MINUTES = 600;            // 10 hours.

        private readonly string RegKeyName = StringDecoder.Decode("", 60568);
        /// <summary>
        /// Serializes registry reads and writes made through this instance only; other instances
        /// and processes are not coordinated.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// CountOff treats the sum of a step array as the last countable day and its first element
        /// as the end of the first stage. With {30, 7} the sum is 37. The arrays are mutable, so
        /// changing them changes later decisions.
        /// </summary>
        internal int[] FirstStageSteps = new[] { 5 };
        internal int[] SecondStageSteps = new[] { 30, 7 };
        internal int[] ThirdStageSteps = new[] { 30, 7 };
        private readonly string DetectionRegKeyName = StringDecoder.Decode("", 57501);

        // ---------------------------- Public Methods -------------------------------------------

        public bool CheckEligibility()
        {
            try
            {
                LicenseChecker2 checker = LicenseKeyProvider.GetChecker();
                DataRecord record = checker == null ? null : checker.Record;
                // Without a checker or record nothing can be counted.
                if (record == null)
                {
                    return false;
                }

                // A value of exactly 1 under the timestamp key stops counting in every mode.
                if (FDisplayGridSettings())
                {
                    return false;
                }

                if (IsUserDetected(StringDecoder.Decode("", 61496)))
                {
                    return false;
                }

                // Only these three licence kinds are counted; any other kind returns false.
                if (checker.Details.Kind != FieldKind.Trial
                    && checker.Details.Kind != FieldKind.Evaluation
                    && checker.Details.Kind != FieldKind.Temporary)
                {
                    return false;
                }

                if (checker.IsRestricted)
                {
                    return false;
                }

                // The mode comes from a fresh GetChecker call, while the day counts and dates
                // below come from the checker fetched at the start.
                switch (LicenseKeyProvider.GetChecker().Details.Mode)
                {
                    case ProcessingMode.Evaluation:
                        if (IsUserDetected(StringDecoder.Decode("", 57939)))
                        {
                            return false;
                        }

                        int c = checker.TrialDay;
                        return CountOff(StringDecoder.Decode("", 57802), this.FirstStageSteps, c, 0, checker.TrialDate);

                    case ProcessingMode.Standard:
                        if (IsUserDetected(StringDecoder.Decode("", 60287)))
                        {
                            return false;
                        }

                        int count = checker.UsageDay;
                        return CountOff(StringDecoder.Decode("", 62530), this.SecondStageSteps, count, 0, checker.UsageDate);

                    case ProcessingMode.Extended:
                        if (IsUserDetected(StringDecoder.Decode("", 60814)))
                        {
                            return false;
                        }

                        int n = checker.UsageDay;
                        int extraDays = checker.GraceDays;
                        // Only this mode passes grace days, which decides which of CountOff's
                        // branches runs once the day count reaches zero or less.
                        return CountOff(StringDecoder.Decode("", 63529), this.ThirdStageSteps, n, extraDays, checker.UsageDate);

                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed registry write in SaveTimestamp, is logged and
                // the method returns false.
                ErrorLogger.Log(ex);
            }

            return false;
        }

        /// <summary>
        /// Counts off one day of use and stamps the registry value when the day may be counted.
        /// </summary>
        private bool CountOff(string keyName, int[] steps, int day, int extraDays = 0, DateTime? limitDate = null)
        {
            ThresholdFilter filter = new ThresholdFilter();
            filter.Threshold = day;
            // Past the last step the stored value is removed and counting stops. With {5}, day 6
            // deletes the value and returns false.
            if (filter.Threshold > steps.Sum())
            {
                DeleteValue(keyName);
                return false;
            }

            // In the first stage IsDate gets the day as both day and boundary, so its limit is
            // today. The result is true unless the stored date is today.
            if (0 < filter.Threshold && filter.Threshold <= steps.First())
            {
                DateTime? x1 = ReadStoredDate(keyName);
                if (!x1.HasValue)
                {
                    // No last date, stamp now.
                    SaveTimestamp(keyName, DateTime.Now);
                    return true;
                }

                int diff1 = filter.Threshold;
                if (!IsDate(x1.Value, filter.Threshold, diff1))
                {
                    return false;
                }

                SaveTimestamp(keyName, DateTime.Now);
                return true;
            }

            // A day count of zero or less with grace days left follows the same rule as the first
            // stage: counted unless already stamped today.
            if (filter.Threshold <= 0 && extraDays > 0)
            {
                DateTime? x2 = ReadStoredDate(keyName);
                if (!x2.HasValue)
                {
                    // No last date, stamp now.
                    SaveTimestamp(keyName, DateTime.Now);
                    return true;
                }

                int diff2 = filter.Threshold;
                if (!IsDate(x2.Value, filter.Threshold, diff2))
                {
                    return false;
                }

                SaveTimestamp(keyName, DateTime.Now);
                return true;
            }

            // With no grace days, a day counts only when the stored date is before both today and
            // the limit date. A missing limit date gives false.
            if (filter.Threshold <= 0 && extraDays <= 0)
            {
                DateTime? x3 = ReadStoredDate(keyName);
                if (!x3.HasValue)
                {
                    // No last date, stamp now.
                    SaveTimestamp(keyName, DateTime.Now);
                    return true;
                }

                DateTime today = DateTime.Now.Date;
                x3 = x3.Value.Date;
                if (x3 == today)
                {
                    return false;
                }

                if (!limitDate.HasValue)
                {
                    return false;
                }

                limitDate = limitDate.Value.Date;
                if (x3 == limitDate)
                {
                    return false;
                }

                if (x3 < today && x3 < limitDate)
                {
                    SaveTimestamp(keyName, DateTime.Now);
                    return true;
                }

                return false;
            }

            // Remaining case: the day count is above the first step but not above the sum.
            DateTime? lastDate = ReadStoredDate(keyName);
            if (!lastDate.HasValue)
            {
                // No last date, stamp now.
                SaveTimestamp(keyName, DateTime.Now);
                return true;
            }

            // Sums step values, not running totals, that are at most the day count. With {30, 7}
            // and day 33, both steps qualify and reached is 37. IsDate's limit is then today minus
            // 4 days, so only a same-day stamp refuses.
            int reached = steps.Where(filter.IsAtOrBelow).Sum();
            if (!IsDate(lastDate.Value, filter.Threshold, reached))
            {
                return false;
            }

            SaveTimestamp(keyName, DateTime.Now);
            return true;
        }

        private bool IsDate(DateTime aDate, int day, int boundary)
        {
            DateTime today = DateTime.Now.Date;
            aDate = aDate.Date;
            // A stamp already made today always blocks a second count on the same day.
            if (aDate == today)
            {
                return false;
            }

            // The limit is not after today only when day is at most boundary. Example: day 33 with
            // boundary 30 puts the limit 3 days ahead, so the result is false.
            DateTime limit = today.AddDays(day - boundary);
            return today >= limit;
        }

        /// <summary>
        /// Returns the stored date, or null when no value is stored.
        /// </summary>
        public DateTime? ReadStoredDate(string valueName)
        {
            int quantums = 0;
            lock (_lock)
            {
                // The key is only opened, never created, so a missing key reads as no stored date.
                using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(RegKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    if (subKey is null)
                    {
                        // No Key found.
                        return null;
                    }

                    object value = subKey.GetValue(valueName);
                    if (value == null)
                    {
                        return null;
                    }

                    // TryParse yields 0 on failure, so an unparseable value reads as the 1970
                    // start time rather than null.
                    int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer,
                        CultureInfo.InvariantCulture, out quantums);
                    return FromQuantums(quantums);
                }
            }
        }

        private bool FDisplayGridSettings()
        {
            int num = 0;
            lock (_lock)
            {
                using (RegistryKey subKey = Registry.CurrentUser.OpenSubKey(RegKeyName, RegistryKeyPermissionCheck.ReadSubTree))
                {
                    if (subKey is null)
                    {
                        return false;
                    }

                    object value = subKey.GetValue(StringDecoder.Decode("", 62528));
                    if (value is null)
                    {
                        return false;
                    }

                    int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer,
                        CultureInfo.InvariantCulture, out num);
                    return num == 1;
                }
            }
        }

        private bool IsUserDetected(string valueName)
        {
            lock (_lock)
            {
                try
                {
                    // Current-user is searched before local machine, both in the 64-bit view. The
                    // first hive holding the value decides, and any value of 1 or more counts as
                    // detected.
                    using (RegistryKey machineKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                    using (RegistryKey userKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64))
                    {
                        RegistryKey[] array = new[] { userKey, machineKey };
                        for (int i = 0; i < array.Length; i++)
                        {
                            using (RegistryKey rg = array[i].OpenSubKey(DetectionRegKeyName, RegistryKeyPermissionCheck.ReadSubTree))
                            {
                                if (!(rg is null))
                                {
                                    object value = rg.GetValue(valueName);
                                    if (value != null)
                                    {
                                        int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer,
                                            CultureInfo.InvariantCulture, out int num);
                                        return num >= 1;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Registry errors are swallowed, so detection falls back to false.
                return false;
            }
        }

        public void SaveTimestamp(string keyName, DateTime date)
        {
            lock (_lock)
            {
                using (RegistryKey subKey =
                       Registry.CurrentUser.OpenSubKey(RegKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    // When the key is absent nothing is written, so ReadStoredDate keeps returning
                    // null and CountOff keeps returning true.
                    if (!(subKey is null))
                    {
                        subKey.SetValue(keyName, ToQuantums(date), RegistryValueKind.DWord);
                    }
                }
            }
        }

        public void DeleteValue(string keyName)
        {
            try
            {
                lock (_lock)
                {
                    using (RegistryKey subKey =
                           Registry.CurrentUser.OpenSubKey(RegKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
                    {
                        if (!(subKey is null))
                        {
                            // Passing false means a missing value is not an error; other failures
                            // are swallowed below.
                            subKey.DeleteValue(keyName, false);
                        }
                    }
                }
            }
            catch
            {
                // Fail silently.
            }
        }

        private int ToQuantums(DateTime dt)
        {
            // Convert date to quantums (10 hours quantums).
            TimeSpan span = dt.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The int cast applies to the total minutes before the division, which then truncates.
            // Example: 1,800 minutes after the start gives block 3, stored as a DWord.
            return (int)span.TotalMinutes / QUANTUM_MINUTES;
        }

        private DateTime FromQuantums(int quantums)
        {
            DateTime dt = new DateTime(1970, 01, 01, 0, 0, 0, DateTimeKind.Utc);
            // Gives the start of a block as a UTC time. Block 3 is 1,800 minutes, which is 30
            // hours after the start.
            return dt.AddMinutes(quantums * QUANTUM_MINUTES);
        }

        /// <summary>
        /// Holds the day count so that IsAtOrBelow can serve as the predicate for Where in
        /// CountOff.
        /// </summary>
        internal sealed class ThresholdFilter
        {
            public int Threshold;

            internal bool IsAtOrBelow(int value)
            {
                return value <= Threshold;
            }
        }
    }
}
