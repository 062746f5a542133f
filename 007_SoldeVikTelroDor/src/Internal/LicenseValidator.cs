/*
 * Classifies a licence record. Three range checks each require one flag reader to pass, then
 * accept a day count from 0 up to a limit of 5, 30 or 30 days. Evaluate tests flag pairs in a
 * fixed order and maps the first match and its day count to a ValidationResult. DayCounter.fwt
 * feeds the short-period check and the first Evaluate branch, and DaysLeftReader.fwz feeds the
 * rest. A null record always yields false or Invalid.
 */
using System;

namespace SoldeVik.TelroDor.Internal;

internal sealed class LicenseValidator
{
    #region 定数

    /// <summary>
    /// 猶予期間の日数を格納します。
    /// </summary>
    internal const int GracePeriodDays = 30;

    /// <summary>
    /// 警告期間の日数を格納します。
    /// </summary>
    internal const int WarningDays = 30;

    /// <summary>
    /// 短期間の日数を格納します。
    /// </summary>
    internal const int ShortPeriodDays = 5;

    #endregion 定数

    #region 定数的検査

    /// <summary>
    /// ライセンス情報の残り日数が短期間の範囲内かを検査します。
    /// </summary>
    /// <param name="record">検査対象。</param>
    /// <returns>範囲内なら真を、それ以外なら偽を返却。</returns>
    public static bool IsTrialValid(LicenseRecord? record)
    {
        if (record is null)
            return false;
        if (!LicenseFlags.fwr(record))
            return false;
        int days = DayCounter.fwt(record);
        // The range is 0 to 5 inclusive: 5 passes, 6 fails here, and -1 fails at the final check.
        if (days > ShortPeriodDays)
            return false;
        return days >= 0;
    }

    /// <summary>
    /// ライセンス情報の有効期限までの日数が猶予期間の範囲内かを検査します。
    /// </summary>
    /// <param name="record">検査対象。</param>
    /// <returns>範囲内なら真を、それ以外なら偽を返却。</returns>
    public static bool IsSubscriptionValid(LicenseRecord? record)
    {
        if (record is null)
            return false;
        // The expiry from ExpiryReader.fwx only has to exist; its value is never used, and the day
        // count comes from DaysLeftReader.fwz instead.
        if (!PerpetualCheck.fwv(record))
            return false;
        DateTime? expiry = ExpiryReader.fwx(record);
        if (!expiry.HasValue)
            return false;
        int days = DaysLeftReader.fwz(record);
        // The range is 0 to 30 inclusive, so 30 passes and 31 fails.
        if (days > GracePeriodDays)
            return false;
        return days >= 0;
    }

    /// <summary>
    /// ライセンス情報の有効期限までの日数が警告期間の範囲内かを検査します。
    /// </summary>
    /// <param name="record">検査対象。</param>
    /// <returns>範囲内なら真を、それ以外なら偽を返却。</returns>
    public static bool IsPerpetualValid(LicenseRecord? record)
    {
        if (record is null)
            return false;
        // This has the same shape as the subscription check but is gated by TrialReader.fxb and
        // uses WarningDays, a separate constant that is also 30.
        if (!TrialReader.fxb(record))
            return false;
        DateTime? expiry = ExpiryReader.fwx(record);
        if (!expiry.HasValue)
            return false;
        int days = DaysLeftReader.fwz(record);
        if (days > WarningDays)
            return false;
        return days >= 0;
    }

    #endregion 定数的検査

    #region 判定

    /// <summary>
    /// 検証結果を算出します。
    /// </summary>
    /// <param name="record">検査対象。</param>
    /// <returns>検証結果。</returns>
    public static ValidationResult Evaluate(LicenseRecord? record)
    {
        // A null record short-circuits before EntitlementFactory.fnm is called, and a null session
        // also gives Invalid, so every later line sees a non-null record.
        ResourceSession? session = record is null ? null : EntitlementFactory.fnm(record);
        if (session is null)
            return ValidationResult.Invalid;
        // A true result from SubscriptionReader.fxd returns Valid before any day count is read.
        if (SubscriptionReader.fxd(record))
            return ValidationResult.Valid;
        int days = DayCounter.fwt(record);
        // Branches run in order and the first matching flag pair decides the result, so a record
        // that matches several pairs gets the earliest one.
        if (LicenseFlags.fwr(record) && LifetimeReader.fxf(record))
        {
            // Zero counts as expired: a count of 0 gives LicenseExpired and 1 gives LicenseActive.
            if (days <= 0)
                return ValidationResult.LicenseExpired;
            return ValidationResult.LicenseActive;
        }
        int daysLeft = DaysLeftReader.fwz(record);
        if (PerpetualCheck.fwv(record) && ExpiryFlagReader.fxh(record))
        {
            if (daysLeft <= 0)
                return ValidationResult.PerpetualExpired;
            return ValidationResult.PerpetualActive;
        }
        // Like the perpetual branch, this one uses daysLeft from DaysLeftReader.fwz, not days.
        if (TrialReader.fxb(record) && GraceReader.fxj(record))
        {
            if (daysLeft <= 0)
                return ValidationResult.TrialExpired;
            return ValidationResult.TrialActive;
        }
        // This is the fallback when no pair matched: a positive DayCounter.fwt count is Valid, and
        // zero or below is Invalid.
        if (days > 0)
            return ValidationResult.Valid;
        return ValidationResult.Invalid;
    }

    #endregion 判定
}
