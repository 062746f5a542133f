/*
 * Rounds a DateTime up or down to a whole multiple of a TimeSpan, counted from tick zero, or cuts
 * it back to the start of its month or day. Every result keeps the input's Kind.
 */
using System;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// <see cref="DateTime"/>処理用拡張メソッドを定義します。
/// </summary>
internal static class DateTimeExtensions
{
    /// <summary>
    /// 指定された時分量に切り上げます。
    /// </summary>
    /// <param name="value">現在の値。</param>
    /// <param name="interval">時分量間隔。</param>
    /// <returns>切り上げられた結果。</returns>
    public static DateTime RoundUp(this DateTime value, TimeSpan interval)
    {
        // Adding interval minus one tick before the integer division pushes any remainder up to
        // the next multiple. For example, 61 ticks with an interval of 60 gives (61+59)/60*60 =
        // 120, while 60 stays 60. A zero interval throws DivideByZeroException.
        return new(
            (value.Ticks + interval.Ticks - 1L) / interval.Ticks * interval.Ticks,
            value.Kind);
    }

    /// <summary>
    /// 指定された時分量に切り捨てます。
    /// </summary>
    /// <param name="value">現在の値。</param>
    /// <param name="interval">時分量間隔。</param>
    /// <returns>切り捨てられた結果。</returns>
    public static DateTime RoundDown(this DateTime value, TimeSpan interval)
    {
        // Integer division drops the remainder, so 61 ticks with an interval of 60 gives 60.
        return new(
            value.Ticks / interval.Ticks * interval.Ticks,
            value.Kind);
    }

    /// <summary>
    /// 指定された年月の始め（年つき月始め）を得ます。
    /// </summary>
    /// <param name="value">現在の値。</param>
    /// <returns>指定された年月の始め（年付き月始め）。</returns>
    public static DateTime StartOfMonth(this DateTime value)
    {
        // The constructor without milliseconds sets the day to 1 and also drops the time of day,
        // including any fraction of a second.
        return new(
            value.Year,
            value.Month,
            1,
            0,
            0,
            0,
            value.Kind);
    }

    /// <summary>
    /// 指定された日の始め（0時0分0秒）を得ます。
    /// </summary>
    /// <param name="value">現在の値。</param>
    /// <returns>指定された日の始め。</returns>
    public static DateTime StartOfDay(this DateTime value)
    {
        // Keeps year, month and day and zeroes everything below the second, including fractions.
        return new(
            value.Year,
            value.Month,
            value.Day,
            0,
            0,
            0,
            value.Kind);
    }
}
