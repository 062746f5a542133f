/*
 * Checks a LicenseChecker2 against allowed day ranges and maps it to an ErrorCode. Each range rule
 * first rejects a null checker, then needs a gate helper (tmo, tms or tmy) to pass before it reads
 * a count. GetDateStatus tries those same gates in a fixed order, paired with a second check for
 * each.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DateRules
    {
        internal const int DefaultDayCount = 30;

        internal const int DefaultDayLimit = 30;

        internal const int BlockLimit = 5;

        public static bool IsWithinWeekRange(LicenseChecker2 checker)
        {
            if (checker == null)
            {
                return false;
            }
            if (!SharedInstanceHolder099.tmo(checker))
            {
                return false;
            }
            int count = SharedInstanceHolder100.tmq(checker);
            // Accepts counts from 0 to BlockLimit inclusive: 5 passes, while 6 and -1 fail.
            if (count > BlockLimit)
            {
                return false;
            }
            return count >= 0;
        }

        /// <summary>
        /// Differs from IsValidMonthDay only in needing tms instead of tmy. Both also need ryf to
        /// accept the date from tmu and a tmw count between 0 and DefaultDayLimit (30).
        /// </summary>
        public static bool IsValidDayOfMonth(LicenseChecker2 checker)
        {
            if (checker == null)
            {
                return false;
            }
            if (!SharedInstanceHolder101.tms(checker))
            {
                return false;
            }
            DateTime? date = SharedInstanceHolder102.tmu(checker);
            if (!SingletonHolder1152.ryf(ref date))
            {
                return false;
            }
            int days = SharedInstanceHolder103.tmw(checker);
            if (days > DefaultDayLimit)
            {
                return false;
            }
            return days >= 0;
        }

        public static bool IsValidMonthDay(LicenseChecker2 checker)
        {
            if (checker == null)
            {
                return false;
            }
            if (!SharedInstanceHolder104.tmy(checker))
            {
                return false;
            }
            DateTime? date = SharedInstanceHolder102.tmu(checker);
            if (!SingletonHolder1152.ryf(ref date))
            {
                return false;
            }
            int days = SharedInstanceHolder103.tmw(checker);
            if (days > DefaultDayLimit)
            {
                return false;
            }
            return days >= 0;
        }

        public static ErrorCode GetDateStatus(LicenseChecker2 checker)
        {
            DataRecord record = (checker != null ? SingletonHolder5232.tea(checker) : null);
            if (record == null)
            {
                return ErrorCode.None;
            }
            // A true tna returns Valid before any count is read, so it wins even when every count
            // is zero.
            if (SharedInstanceHolder105.tna(checker))
            {
                return ErrorCode.Valid;
            }
            int weekCount = SharedInstanceHolder100.tmq(checker);
            // Branches are tried in the order week, day, month, so a checker that passes several
            // gates gets the first matching status. A count of 0 or less means expired.
            if (SharedInstanceHolder099.tmo(checker) && SharedInstanceHolder106.tnc(checker))
            {
                if (weekCount <= 0)
                {
                    return ErrorCode.WeekExpired;
                }
                return ErrorCode.WeekActive;
            }
            int dayCount = SharedInstanceHolder103.tmw(checker);
            // dayCount is read once and shared by the day and month branches.
            if (SharedInstanceHolder101.tms(checker) && SharedInstanceHolder107.tne(checker))
            {
                if (dayCount <= 0)
                {
                    return ErrorCode.DayExpired;
                }
                return ErrorCode.DayActive;
            }
            if (SharedInstanceHolder104.tmy(checker) && SharedInstanceHolder108.tng(checker))
            {
                if (dayCount <= 0)
                {
                    return ErrorCode.MonthExpired;
                }
                return ErrorCode.MonthActive;
            }
            // When no branch matched, a positive week count still gives Valid. For example, with
            // tnc false and the day and month gates failing, weekCount 3 gives Valid, while
            // weekCount 0 gives None.
            if (weekCount > 0)
            {
                return ErrorCode.Valid;
            }
            return ErrorCode.None;
        }
    }
}
