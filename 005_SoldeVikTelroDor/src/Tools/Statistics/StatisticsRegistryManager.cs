/*
 * Schedules periodic statistics sending by keeping timestamps in a registry key under the current
 * user. Times are stored as DWORD counts of 10-minute steps since 1970-01-01 local time.
 * IsTimeToSend reads LastCheckingTime, creating it if absent, and the UpdateAfter methods push it
 * forward. Every registry access runs under one lock; IsTimeToSend calls SaveTimesToRegistry while
 * holding it, which works because C# lock is reentrant on the same thread.
 */
using System;
using Microsoft.Win32;
using SoldeVik.TelroDor.Internal;
using SoldeVik.TelroDor.Utilities;
using SoldeVik.TelroDor.Tools.Settings;

namespace SoldeVik.TelroDor.Tools.Statistics
{
   public sealed class StatisticsRegistryManager
   {
      //Значения передаются в реестр в формате timestamp с шагом, кратным в кол-ву секунд в 10 мин
      //Таким образом при шаге TimeRegStoreCoeff=600 в реестр запишется значение time с точностью до 10 мин
      private const int TimeRegStoreCoeff = 600;

      private const string LastCheckingTimeKey = @"LastCheckingTime";
      private const string NextCheckingTimeKey = @"NextCheckingTime";
      private readonly object _syncObject = new object();
      private readonly TimeSpan _sendingPeriod = new TimeSpan(7, 0, 0, 0);
      private readonly TimeSpan _sendingPeriodAfterError = new TimeSpan(3, 0, 0, 0);

      /// <summary>
      /// Writes LastCheckingTime as now plus time; with reset it also writes the current time under
      /// the unnamed value. Writes nothing if the key does not exist.
      /// </summary>
      private void SaveTimesToRegistry(TimeSpan time, bool reset=false)
      {
         lock (_syncObject)
         {
            //Need to write in registry of currentUser
            //to have an ability work under different user accounts on same machine
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistrySettings.CurrentVersionAltKey, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
               if (key != null)
               {
                  DateTime dateTime = DateTime.Now;
                  if (reset)
                  {
                     key.SetValue(@"", ConvertToRegistryFormat(dateTime), RegistryValueKind.DWord);
                  }
                  key.SetValue(@"LastCheckingTime", ConvertToRegistryFormat(dateTime.Add(time)), RegistryValueKind.DWord);
               }
            }
         }
      }

      public void WriteNextCheckingTimeToRegistry(DateTime nextDateTime)
      {
         lock (_syncObject)
         {
            // Utc and Unspecified values are converted with ToLocalTime so the stored count uses
            // the same local-time origin as ConvertToRegistryFormat.
            if (nextDateTime.Kind != DateTimeKind.Local)
               nextDateTime = nextDateTime.ToLocalTime();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistrySettings.CurrentVersionAltKey, RegistryKeyPermissionCheck.ReadWriteSubTree))
            {
               if (key != null)
               {
                  key.SetValue(@"NextCheckingTime", ConvertToRegistryFormat(nextDateTime), RegistryValueKind.DWord);
               }
            }
         }
      }

      private int ConvertToRegistryFormat(DateTime dateTime)
      {
         TimeSpan ts = dateTime - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);

         // The cast applies to TotalSeconds before the integer division, truncating to whole
         // steps: 1,000,000,000 seconds gives 1,666,666.
         return (int)ts.TotalSeconds / TimeRegStoreCoeff;
      }

      private DateTime ConvertFromRegistryFormat(int registryValue)
      {
         var origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Local);
         // Only recovers step precision: 1,666,666 maps back to 999,999,600 seconds, 400 seconds
         // earlier than the original.
         return origin.AddSeconds(registryValue * TimeRegStoreCoeff);
      }
      
      public bool IsSendingEnabled
      {
         get
         {
            try // config file could miss some or all required keys so we are a bit  defensive here
            {
               return XtSingleton<BehaviorSettings>.Instance.EnableStatistics;
            }
            catch (Exception e)
            {
               XTools.Utility.Logger.Exception(e, "Error reading settings");
            }

            // Reached only when reading the setting threw, so sending defaults to enabled.
            return true;
         }
      }
      
      public bool IsTimeToSend()
      {
         lock (_syncObject)
         {
            try
            {
               using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistrySettings.CurrentVersionAltKey, RegistryKeyPermissionCheck.ReadWriteSubTree))
               {
                  if (key is null)
                  {
                     // SaveTimesToRegistry opens the same missing key and writes nothing, so the
                     // method goes on to return false.
                     SaveTimesToRegistry(_sendingPeriod, true);
                  }
                  else
                  {
                     var btime = key.GetValue(@"NextCheckingTime");
                     var ltime = key.GetValue(@"LastCheckingTime");
                     if (ltime is null)
                     {
                        // Seeds the due time as now plus seven days, and writes the unnamed value
                        // only if NextCheckingTime is absent too.
                        SaveTimesToRegistry(_sendingPeriod, btime is null);
                        ltime = key.GetValue(@"LastCheckingTime");
                     }
                     // An unparsable value leaves 0, which maps to 1970, so sending becomes due at
                     // once.
                     int.TryParse(Convert.ToString(ltime, System.Globalization.CultureInfo.InvariantCulture), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var nextCheckingTime);
                     var nextTime = ConvertFromRegistryFormat(nextCheckingTime);
                     // Sending is due once the stored time is less than two hours away; with a
                     // stored 10:30 and now 9:00 this returns true.
                     if (nextTime < DateTime.Now.Add(new TimeSpan(2, 0, 0)))
                        return true;
                     else
                     {
                        return DateTime.Compare(DateTime.Now, nextTime) >= 0;
                     }
                  }
               }
            }
            catch (Exception e)
            {
               XTools.Utility.Logger.Exception(e, "Error accessing registry key for timestamps");
            }

            // Reached after any exception or when the key is missing.
            return false;
         }
      }

      public void UpdateAfterSending()
      {
         // After a send, the next due time moves seven days ahead and the unnamed value records
         // now.
         SaveTimesToRegistry(_sendingPeriod, true);
      }

      public void UpdateAfterCancel()
      {
         // Same seven days, but the unnamed value is left as it was.
         SaveTimesToRegistry(_sendingPeriod);
      }
      public void UpdateAfterError()
      {
         // After an error, the next try moves only three days ahead.
         SaveTimesToRegistry(_sendingPeriodAfterError);
      }
   }
}
