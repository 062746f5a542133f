/*
 * Gathers committed statistics values into a persistent store and exports them as JSON files, one
 * per month-long interval and group type. Initialize creates and initializes the SQLite store on a
 * worker thread, then subscribes to commit notifications. Each commit runs StoreData, which
 * snapshots and resets the registered values, and then SendStatistics, which exports stored values
 * under a lock when sending is allowed. Values leave the store only after their file is written,
 * so a failed export is retried on a later send.
 */
using System;
using SoldeVik.TelroDor.Logging;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using ESRI.ArcGIS.ItemIndex;
using SoldeVik.TelroDor.Core.Statistics;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Tools.Statistics;

public sealed class StatisticsModule
{
    /// <summary>
    /// Instance used for the sending checks and the next-send timestamp; subscription and the
    /// registered values go through the type's static members.
    /// </summary>
    private readonly StatisticsRegistryManager _statisticsRegistryManager = new();
    /// <summary>
    /// Lets only one export run at a time; storing new values does not take this lock.
    /// </summary>
    private readonly object _syncLock = new();

    public static StatisticsModule Instance { get; } = new();

    public event EventHandler OperationSuccess;
    public event EventHandler OperationFailed;

    private StatisticsModule()
    {
    }

    /// <summary>
    /// Stays null until InitializeStorage runs, so Add and SendData only log an exception when
    /// called earlier.
    /// </summary>
    public IStatisticsStore Storage { get; set; }

    public async Task Initialize()
    {
        try
        {
            Logger.Debug("Stasrt early initializing Statistics module");
            // InitializeStorage runs on the thread pool; its exceptions surface through the await
            // and are logged here, not rethrown.
            await Task.Run(InitializeStorage);
            Logger.Debug("Done early initializing Statistics module");
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
    }

    public void UnInitialize()
    {
        try
        {
            StatisticsRegistryManager.UnSubscribe(OnPropertiesCommited);
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
    }

    /// <summary>
    /// This handler is async void, so nothing awaits it; StoreData and SendData catch their own
    /// exceptions.
    /// </summary>
    private async void OnPropertiesCommited(object sender, EventArgs e)
    {
        await Task.Run(CollectStatistics);
        await SendStatistics();
    }

    public Task SendStatistics()
    {
        return Task.Run(() =>
        {
            lock (_syncLock)
            {
                // Both conditions are read inside the lock, so an export that starts later sees
                // the state left by the one before.
                if (_statisticsRegistryManager.IsSendingAllowed() &&
                    _statisticsRegistryManager.IsUserNotRequestedRemovingStatistics())
                {
                    SendData();
                }
            }
        });
    }

    private void StoreData()
    {
        try
        {
            Logger.Debug("Start storing new statistics data");
            var valuesList = new List<IStatisticsValue>();

            foreach (var group in StatisticsRegistryManager.RegisteredStatistics)
            {
                foreach (var stat in group.Value)
                {
                    foreach (var val in stat.GetValuse())
                    {
                        // Holders whose value is null are skipped without being reset.
                        var propertyValue = val.Value.Value;
                        if (propertyValue is null)
                            continue;

                        var groupType = val.Key.GetGroupType();
                        var value = new StatisticsValue();
                        value.Source = group.Key;
                        value.Name = Enum.GetName(typeof(StatisticsPropertyType), val.Key);
                        value.GroupType = Enum.GetName(typeof(StatisticsPropertiesGroupType), groupType);
                        IStatisticsValue val2 = value;
                        // Only these primitive types and strings are stored as they are; any other
                        // type is stored as its ToString text.
                        if (!(propertyValue is int or long or bool or double or string))
                            val2.Value = propertyValue.ToString();
                        else
                            val2.Value = propertyValue;

                        Logger.Debug($"New statistics value: {val2.Source}:{val2.Name}:{val2.GroupType}:{val2.Value}");
                        valuesList.Add(val2);
                        // Each holder is reset right after it is read, so a value is captured once
                        // and a later commit does not store it again.
                        val.Value.Reset();
                    }

                    stat.Reset();
                }
            }

            // Goes through Add, so OperationSuccess or OperationFailed is raised for the whole
            // batch.
            Instance.Add(valuesList);
            StatisticsRegistryManager.ClearRegisteredStatistics();
            Logger.Debug("Done storing new statistics data");
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }
    }

    private void SendData()
    {
        try
        {
            Logger.Debug("Start sending statistics");
            DateTime fromDate;
            DateTime toDate;
            // Both ends are cut to midnight, so intervals always start and end on day boundaries.
            toDate = DateTime.Now.Date;
            fromDate = Storage.GetMinDate();
            fromDate = fromDate.Date;

            // Uses one-month intervals that end strictly before today; for stored data from Jan 10
            // and today Mar 15 this gives Jan 10–Feb 10 and Feb 10–Mar 10, while Mar 10 onward
            // waits for a later send.
            var intervals = ConstractIntervals(fromDate, toDate, 1);
            var agregator = new JsonStatisticsAggregator();
            foreach (var tuple in intervals)
            {
                var values = Storage.FindValues(tuple.Item1, tuple.Item2).ToArray();
                if (!values.Any())
                    continue;

                var groupedValues = values.GroupBy(x => x.GroupType);
                foreach (var group in groupedValues)
                {
                    var json = agregator.GetJson(tuple.Item1, tuple.Item2, group.Key, group);
                    if (string.IsNullOrEmpty(json))
                    {
                        Logger.Debug("No statistic value for " + group.Key);
                        continue;
                    }

                    // Values are removed only for the interval and group whose file was written,
                    // so failed groups stay in storage.
                    if (SendJsonToFile(json))
                        Storage.RemoveValues(tuple.Item1, tuple.Item2, group.Key);
                }
            }

            _statisticsRegistryManager.RemoveTimestampNextPlaned();
            Logger.Debug("Done sending statistics");
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Failed to send statistics to server");

            // The planned timestamp is cleared on failure as well as on success.
            _statisticsRegistryManager.RemoveTimestampNextPlaned();
        }
    }

    /// <summary>
    /// Splits the range into back-to-back periods of fixed length; a period that would reach or
    /// pass endDate is left out, so an empty list is returned when the first period does not fit.
    /// </summary>
    private IEnumerable<Tuple<DateTime, DateTime>> ConstractIntervals(DateTime startDate, DateTime endDate,
        TimeSpan period)
    {
        var list = new List<Tuple<DateTime, DateTime>>();
        var beginDate = startDate;
        var endInterval = beginDate.Add(period);
        while (endInterval < endDate)
        {
            list.Add(new Tuple<DateTime, DateTime>(beginDate, endInterval));
            beginDate = endInterval;
            endInterval = beginDate.Add(period);
        }

        return list;
    }

    private IEnumerable<Tuple<DateTime, DateTime>> ConstractIntervals(DateTime startDate, DateTime endDate,
        int monthCount, int weeksCount = 0)
    {
        var list = new List<Tuple<DateTime, DateTime>>();
        var beginDate = startDate;
        // AddMonths clamps to the month's last day, so Jan 31 plus one month gives Feb 28 (or 29),
        // and the next interval then runs from the 28th.
        var endInterval = beginDate.AddMonths(monthCount);
        endInterval = endInterval.AddDays(7 * weeksCount);
        while (endInterval < endDate)
        {
            list.Add(new Tuple<DateTime, DateTime>(beginDate, endInterval));
            beginDate = endInterval;
            endInterval = beginDate.AddMonths(monthCount);
            endInterval = endInterval.AddDays(7 * weeksCount);
        }

        return list;
    }

    private static bool SendJsonToFile(string json)
    {
        try
        {
            var path = Path.Combine("c:\\Temp", GetSessionId().ToString());
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            var settings = new DataContractJsonSerializerSettings();
            settings.EmitTypeInformation = EmitTypeInformation.Never;
            settings.UseSimpleDictionaryFormat = true;
            // The JSON is read back only to get the package type and creation time for the file
            // name.
            var package = JsonHelper.FromJson<StatisticsPackage>(json, settings);
            // Colons are replaced by dashes because they cannot appear in Windows file names.
            var d = package.CreateAt.ToString("yyyy-MM-dd HH:mm:ss").Replace(':', '-');
            var file = Path.Combine(path, $"stats_{GetSessionId()}_{package.Type}_{d}.json");
            // WriteAllText replaces a file of the same name, so two packages of one type created
            // in the same second share one file.
            File.WriteAllText(file, json);
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            // Returning false makes SendData keep the matching values in storage.
            return false;
        }

        return true;
    }

    public void Add(IEnumerable<IStatisticsValue> values)
    {
        try
        {
            Logger.Debug("Start adding statistics values");
            Storage.AddValues(values);
            OperationSuccess?.Invoke(this, EventArgs.Empty);
            Logger.Debug("Done adding statistics values");
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
            OperationFailed?.Invoke(this, EventArgs.Empty);
        }
    }

    internal IStatisticsStore CreateStorage()
    {
        Logger.Debug("Start creating statistics storage");
        try
        {
            var storage = new SQLiteStatisticsStorage();
            Logger.Debug("Done creating statistics storage");
            return storage;
        }
        catch (Exception ex)
        {
            Logger.Error(ex);
        }

        // A null result means the store could not be built; InitializeStorage then throws on
        // Initialize, which Initialize logs, and no subscription is made.
        return null;
    }

    private void InitializeStorage()
    {
        Storage = CreateStorage();
        Storage.Initialize();
        // Subscribing comes last, so commits are handled only after the store is ready.
        StatisticsRegistryManager.Subscribe(OnPropertiesCommited);
    }

    private void CollectStatistics()
    {
        StoreData();
    }
}
