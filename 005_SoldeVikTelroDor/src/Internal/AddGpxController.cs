/*
 * Lets listeners hear about changes to the ArcGIS Pro active map view, and adds GPX files to that
 * view's map. The `StateChanged` accessors hold a platform subscription only while at least one
 * handler is attached, and they pass each change on to those handlers. `AddGpxFiles` creates one
 * layer per file through the layer factory and reports progress through the tracker. It counts
 * each success in the statistics and commits them once at the end. A file that fails is reported
 * without stopping the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using SoldeVik.TelroDor.Core;
using SoldeVik.TelroDor.Tools.GPX.AddGpx;
using SoldeVik.TelroDor.Tools.Statistics;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Add GPX to ArcGIS Pro.
    /// </summary>
    internal sealed class AddGpxController
    {
        private EventHandler stateChanged;

        /// <summary>
        /// Raised when the active map view changes.
        /// </summary>
        public event EventHandler StateChanged
        {
            add
            {
                // Subscribes only when the first handler arrives, so this controller holds a
                // single platform subscription.
                if (stateChanged == null)
                    ActiveMapViewChangedEvent.Subscribe(OnActiveMapViewChanged, false);

                stateChanged += value;
            }
            remove
            {
                stateChanged -= value;

                // Unsubscribes once the last handler is removed, so no changes are received while
                // nobody listens.
                if (stateChanged == null)
                    ActiveMapViewChangedEvent.Unsubscribe(OnActiveMapViewChanged);
            }
        }

        private void OnActiveMapViewChanged(ActiveMapViewChangedEventArgs args)
        {
            RaiseStateChanged();
        }

        private void RaiseStateChanged()
        {
            // Copying to a local keeps a handler removed after the null check from being invoked
            // as null.
            var handler = stateChanged;
            if (handler == null)
                return;

            handler(this, EventArgs.Empty);
        }

        public bool HasActiveMapView => MapView.Active != null;

        /// <summary>
        /// Uses the specified list of paths to GPX files to convert their contents and add to the active map.
        /// </summary>
        /// <param name="gpxFiles">List of paths to GPX files.</param>
        /// <param name="tracker">Optional cancellation tracker.</param>
        /// <param name="onError">Optional action to execute whenever hitting an error.</param>
        public static void AddGpxFiles(IEnumerable<string> gpxFiles, ICancelTracker tracker, Action<string, Exception> onError = null)
        {
            var theMap = MapView.Active?.Map;
            // Without an active map view, nothing is imported and no statistics are committed.
            if ((theMap is null))
                return;

            try
            {
                foreach (var gpxFile in gpxFiles)
                {
                    // A cancellation request leaves the loop and skips the remaining files, while
                    // the finally block still commits statistics.
                    tracker.ThrowIfCancellationRequested();
                    tracker.SetMessage(string.Format(AddGpxResources.ProgressMessage, Path.GetFileName(gpxFile)));

                    // This inner try isolates each file, so a failure is reported and passed to
                    // `onError`, and the loop moves on.
                    try
                    {
                        GpxLayerFactory.Instance.CreateGpxLayer(gpxFile, theMap, tracker);
                        // The counter grows only after layer creation returned without throwing.
                        StatisticsManager.IncreaseValue(StringResourceDecoder.Decrypt("", 60990), StatisticsPropertyType.AddGpx);
                    }
                    catch (Exception exp)
                    {
                        exp.Report(string.Concat(StringResourceDecoder.Decrypt("", 60629), gpxFile, StringResourceDecoder.Decrypt("", 62915)));
                        if (onError != null)
                            onError(gpxFile, exp);
                    }
                }
            }
            finally
            {
                // Runs after success, cancellation or any exception that escapes the loop.
                StatisticsManager.CommitProperties(StringResourceDecoder.Decrypt("", 60990), false);
            }
        }
    }
}
