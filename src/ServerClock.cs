/*
 * Converts date-times between local, UTC and text forms. It can optionally shift local times by an
 * hour and minute offset learned from a server time string. Calibrate must succeed before
 * ApplyOffset, ToUtcKey and CorrectedNowText shift anything; until then ApplyOffset returns its
 * input unchanged. The offsets and the format strings loaded by the static constructor are shared
 * static state.
 */
using System;
using System.Globalization;

public static class ServerClock
{
    private static readonly string timestampFormat;
    private static readonly string keyFormat;
    private static bool isCalibrated;
    private static int hourOffset;
    private static int minuteOffset;

    public static void Calibrate(string serverTime)
    {
      DateTime now;
      try
      {
        DateTime dateTime = DateTime.Parse(serverTime, CultureInfo.InvariantCulture);
        now = DateTime.Now;
        ServerClock.isCalibrated = true;
        // The offsets are per-field differences, not a TimeSpan: a server time of 10:05 against a
        // local 09:55 gives +1 hour and -50 minutes.
        ServerClock.minuteOffset = dateTime.Minute - now.Minute;
        ServerClock.hourOffset = dateTime.Hour - now.Hour;
      }
      catch (Exception ex)
      {
        // A parse failure is logged and leaves any earlier calibration in place.
        Logger.LogWarning(ResourceStrings.GetString(102054) + ex?.ToString());
      }
    }

    public static DateTime ApplyOffset(DateTime value)
    {
      if (!ServerClock.isCalibrated)
        return value;
      DateTime date = value;
      int hour1 = value.Hour;
      int num1 = hour1 + ServerClock.hourOffset;
      // An hour or minute that would leave its range keeps its original value instead of carrying
      // over: 10:50 with +15 minutes stays 10:50.
      if (num1 > 23)
      {
        num1 = value.Hour;
      }
      if (num1 < 0)
      {
        num1 = value.Hour;
      }
      int minute = value.Minute;
      int num2 = minute + ServerClock.minuteOffset;
      if (num2 < 0 || num2 > 59)
      {
        num2 = value.Minute;
      }
      // The result drops milliseconds and has DateTimeKind Unspecified.
      return new DateTime(date.Year, date.Month, date.Day, num1, num2, value.Second);
    }

    public static string ToUtcKey(DateTime value)
    {
      // ToUniversalTime treats the Unspecified result of ApplyOffset as local time.
      DateTime universalTime = ServerClock.ApplyOffset(value).ToUniversalTime();
      return universalTime.ToString(ServerClock.keyFormat, CultureInfo.InvariantCulture);
    }

    public static string CorrectedNowText()
    {
      DateTime a = ServerClock.ApplyOffset(DateTime.Now);
      // The value is rebuilt with DateTimeKind.Local so the UTC conversion assumes local time.
      DateTime universalTime = new DateTime(a.Year, a.Month, a.Day, a.Hour, a.Minute, a.Second, a.Millisecond, DateTimeKind.Local).ToUniversalTime();
      return universalTime.ToString(ServerClock.timestampFormat, CultureInfo.InvariantCulture);
    }

    public static string ToUtcText(DateTime value)
    {
      DateTime universalTime = value.ToUniversalTime();
      return universalTime.ToString(ServerClock.timestampFormat, CultureInfo.InvariantCulture);
    }

    public static string ToUtcTimestamp(DateTime value)
    {
      // Any input kind is reinterpreted as local before the conversion, so a value that is already
      // UTC gets shifted again.
      DateTime universalTime = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second, value.Millisecond, DateTimeKind.Local).ToUniversalTime();
      return universalTime.ToString(ResourceStrings.GetString(162660), CultureInfo.InvariantCulture);
    }

    public static DateTime ParseTimestamp(string text)
    {
      // If the parsed value has Kind Unspecified, ToLocalTime treats it as UTC.
      return DateTime.ParseExact(text, ResourceStrings.GetString(162449), CultureInfo.InvariantCulture).ToLocalTime();
    }

    public static string ToUtcDisplay(DateTime value)
    {
      return value.ToUniversalTime().ToString(ResourceStrings.GetString(162440), CultureInfo.InvariantCulture);
    }

    public static DateTime FromUnixSeconds(double seconds)
    {
      // Seconds, fractions included, are counted from the Unix epoch in UTC, and the result is
      // returned as local time.
      DateTime utc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
      DateTime universalTime = utc.AddSeconds(seconds);
      return universalTime.ToLocalTime();
    }

    static ServerClock()
    {
      ServerClock.timestampFormat = ResourceStrings.GetString(162535);
      ServerClock.keyFormat = ResourceStrings.GetString(162367);
    }
}
