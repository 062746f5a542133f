/*
 * Limits how often a session record is submitted for each connection and dataset pair. SaveSession
 * reads a stored due time, and when that time has passed or force is set it builds an OLE
 * Automation date from the source, sends all the values to the service and, if the service returns
 * a positive interval, stores the next due time. ReadTimestamp and WriteTimestamp locate the
 * stored entry through GetTimestampKey. SaveSessionAsync runs the same work on the thread pool.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using DataConnection = ObriNo.Licensing.Core.License;
using ObriNo.Licensing.Desktop.Manager;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SessionRegistry
    {
        public static class RegistryKeys
        {
            public static readonly string Geometry = "Geometry";
            public static readonly string KeyAttributes = "KeyAttributes";
            public static readonly string KeyValue = "Attributes";
            public static readonly string UsageAreas = "UsageAreas";
        }

        /// <summary>
        /// Held around the whole read, check, submit and write sequence, so two threads in this
        /// process cannot both find the same pair due.
        /// </summary>
        private static object SyncRoot = new object();

        private const string atca = @"Software\Obrino\Sessions";

        public static bool SaveSession(string sessionName, DataConnection source, string category, string connectionId, string details, string datasetName, bool force = false)
        {
            LogSession(atca, sessionName, datasetName, force);
            try
            {
                lock (SyncRoot)
                {
                    DateTime nextSave = ReadTimestamp(connectionId, datasetName);
                    // A due time in the future makes the method return false unless force is set.
                    // A missing entry reads back as the current time, so it normally counts as
                    // due.
                    bool due = DateTime.Now > nextSave | force;
                    if (!due)
                    {
                        return false;
                    }

                    // Stays 0 when source is null or any step below throws.
                    double timestamp = 0d;
                    if (source != null)
                    {
                        try
                        {
                            DateTime stamp = StaticInstanceHolder122.cqfa(DateTime.Now, StaticInstanceHolder235.cqns(source));
                            stamp = StaticInstanceHolder121.cqey(ref stamp);
                            timestamp = stamp.ToOADate();
                        }
                        catch
                        {
                        }
                    }

                    int interval = StaticInstanceHolder237.cqnw(LicenseManipulator.Service, sessionName, source != null ? StaticInstanceHolder148.cqha(source) : null, category, connectionId, details, datasetName, timestamp);
                    // A zero or negative interval leaves the stored due time unchanged, yet the
                    // method still returns true.
                    if (interval > 0)
                    {
                        DateTime now = DateTime.Now;
                        WriteTimestamp(connectionId, datasetName, StaticInstanceHolder238.cqny(ref now, interval));
                    }
                    return true;
                }
            }
            catch
            {
            }
            // Reached after any exception inside the lock, including a stored value that
            // long.Parse rejects.
            return false;
        }

        public static Task<bool> SaveSessionAsync(string sessionName, DataConnection source, string category, string connectionId, string details, string datasetName, bool force = false)
        {
            LogSession("", sessionName, datasetName, force);
            // The lock inside SaveSession still applies to calls made from the thread pool.
            return Task.Run<bool>(() => SaveSession(sessionName, source, category, connectionId, details, datasetName, force));
        }

        private static string GetTimestampKey(string connectionId, string datasetName)
        {
            // Characters outside ASCII become '?', so pairs that differ only in such characters
            // map to the same key.
            byte[] bytes = ASCIIEncoding.ASCII.GetBytes(SingletonHolder1515.cnrl(connectionId, datasetName));
            byte[] hash = StaticInstanceHolder244.cqok(StaticInstanceHolder243.cqoi(), bytes);
            return string.Join(string.Empty, hash.Select(value => value.ToString("")));
        }

        /// <summary>
        /// Gets the stored due time for the given connection and dataset; the current time when none is stored.
        /// </summary>
        public static DateTime ReadTimestamp(string connectionId, string datasetName)
        {
            DateTime now = DateTime.Now;
            long ticks = now.Ticks;
            string fallback = ticks.ToString();
            string stored = StaticInstanceHolder178.cqji(LicenseManipulator.Service, GetTimestampKey(connectionId, datasetName));
            // The value is stored as a decimal tick count, the form WriteTimestamp writes.
            return new DateTime(long.Parse(stored ?? fallback));
        }

        private static void WriteTimestamp(string connectionId, string datasetName, DateTime value)
        {
            ReadTimestamp(connectionId, datasetName);
            long ticks = value.Ticks;
            StaticInstanceHolder182.cqjq(LicenseManipulator.Service, GetTimestampKey(connectionId, datasetName), ticks.ToString());
        }

        private static void LogSession(string message, string sessionName, string datasetName, bool force)
        {
        }
    }
}
