// Stand-in for the licence server's telemetry, which can't be had here: it keeps the reports it receives in memory.
using System.Collections.Generic;

namespace LicenseServer
{
    public static class TelemetryServer
    {
        private static readonly List<Report> received = new List<Report>();

        /// <summary>
        /// The reports received so far, oldest first.
        /// </summary>
        public static IReadOnlyList<Report> Received
        {
            get
            {
                lock (received)
                {
                    return received.ToArray();
                }
            }
        }

        /// <summary>
        /// Receives a report named by its event; 0 (ActivationError.OK of the licensing library) tells it was received.
        /// </summary>
        public static int Receive(string name, string userName, string email, string machineId, string productVersion, double time)
        {
            lock (received)
            {
                received.Add(new Report(name, userName, email, machineId, productVersion, time));
            }
            return 0;
        }

        public sealed record Report(string Name, string UserName, string Email, string MachineId, string ProductVersion, double Time);
    }
}
