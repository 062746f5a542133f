/*
 * Turns attribute values into a short text form and drives a split run inside ArcGIS Pro.
 * SqlValueFormatter reduces one field value to letters, digits and spaces, falling back to
 * "Empty". SplitByAttributesBuilder keeps the options, prepares a fresh group layer in the active
 * map on QueuedTask, then packs options, layer and cancellation into a SplitExecutionContext that
 * it also runs on QueuedTask. If the run throws, the group layer is removed and the exception
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;

using SoldeVik.TelroDor.Core;

using FieldType = SoldeVik.TelroDor.Objects.Data.FieldType;

namespace SoldeVik.TelroDor.Internal
{
    internal static class SqlValueFormatter
    {
        private const string EmptyString = "Empty";

        /// <summary>
        /// Picks a raw string per field type, then filters it; null input and types that give no
        /// text, such as geometry or blob, end as "Empty".
        /// </summary>
        internal static string FormatValue(object value, IFieldDefinition field)
        {
            if (value == null)
                return "Empty";
            string valueString = string.Empty;
            switch (field.FieldType)
            {
                case FieldType.SmallInteger:
                case FieldType.Integer:
                case FieldType.Single:
                case FieldType.Double:
                case FieldType.String:
                case FieldType.OID:
                case FieldType.BigInteger:
                case FieldType.DateOnly:
                case FieldType.TimestampOffset:
                    valueString = value.ToString();
                    break;

                case FieldType.Date:
                    // Only a real DateTime gets the field's date format; any other value on a Date
                    // field falls back to ToString.
                    if (value is DateTime)
                    {
                        DateTime dateTime = (DateTime)value;
                        valueString = dateTime.ToString(FieldMetadataReader.GetDateFormat(field));
                        break;
                    }
                    valueString = value.ToString();
                    break;

                case FieldType.GUID:
                case FieldType.GlobalID:
                    if (value is string)
                    {
                        valueString = (string)value;
                        break;
                    }
                    if (value is Guid)
                    {
                        Guid guid = (Guid)value;
                        // The default Guid text has hyphens, but the filter below drops them, so a
                        // GUID ends as 32 hex characters.
                        valueString = guid.ToString();
                    }
                    break;

                case FieldType.TimeOnly:
                    // Any value on a TimeOnly field that is not a TimeOnly leaves the string
                    // empty, which ends as "Empty".
                    if (value is TimeOnly)
                    {
                        TimeOnly timeOnly = (TimeOnly)value;
                        valueString = timeOnly.ToString();
                        break;
                    }
                    break;

                case FieldType.Geometry:
                case FieldType.Blob:
                case FieldType.Raster:
                case FieldType.XML:
                    break;

                default:
                    break;
            }
            // Keeps only letters, digits and whitespace, so "A-12 / B" becomes "A12  B". Trim runs
            // before the filter, so "- x" keeps a leading space as " x".
            valueString = string.Concat(valueString.ToString().Trim().Where(c => Char.IsLetterOrDigit(c) || Char.IsWhiteSpace(c)));
            if (!string.IsNullOrWhiteSpace(valueString))
                return valueString;
            else
                return "Empty";
        }
    }

    internal sealed partial class SplitByAttributesBuilder
    {
        #region Private fields

        /// <summary>
        /// Composite format templates for SQL where clauses; sqlNearValueEqual matches a floating
        /// value within a tolerance, so a {2} of 6 gives ABS(x - v) &lt;= 1E-6.
        /// </summary>
        private const string sqlWhere = "({0})";
        private const string sqlValueEqual = "{0} = {1}";
        private const string sqlValueStringEqual = "{0} = '{1}'";
        private const string sqlAndValueEqual = "{0} AND {1}";
        private const string sqlNearValueEqual = "ABS({0} - {1}) <= 1E-{2}";
        private const string sqlValueIsNull = "{0} IS NULL";
        private const string sqlDateFormat = "date '{0:yyyy-MM-dd}'";
        private const string sqlTimeFormat = "time '{0:HH:mm:ss}'";
        private const string sqlTimestampFormat = "date '{0:yyyy-MM-dd HH:mm:ss.fff}'";
        private const string sqlTimestampOffsetFormat = "timestamp '{0:yyyy-MM-dd HH:mm:ss.fff zzz}'";

        private SplitOptions options;
        private bool isRegistered;

        #endregion Private fields

        #region Constructor

        /// <summary>
        /// Stores the options for the run and starts out registered.
        /// </summary>
        public SplitByAttributesBuilder(SplitOptions theOptions)
        {
            this.options = theOptions;
            IsRegistered = true;
        }

        #endregion Constructor

        #region Public methods

        public bool IsRegistered
        {
            get
            {
                return isRegistered;
            }
            set
            {
                isRegistered = value;
            }
        }

        /// <summary>
        /// With no active map view no group layer is made, and the split still runs with a null
        /// group. Any exception removes the new group layer before it is rethrown, so a failed run
        /// leaves no empty group behind.
        /// </summary>
        public async Task InitializeAsync(ICancelTracker cancelTracker = null)
        {
            MapView mapView = MapView.Active;
            Map map = mapView == null ? null : mapView.Map;
            GroupLayer groupLayer = map != null ? await QueuedTask.Run(() => GetOrCreateGroupLayer(map)) : null;
            try
            {
                await SplitAsync(cancelTracker, groupLayer);
            }
            catch
            {
                if (groupLayer != null)
                    await QueuedTask.Run(() => DeleteGroupLayer(groupLayer));
                throw;
            }
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Edits the map, so it is only called inside QueuedTask.Run. A group layer already named
        /// "&lt;source&gt; Lyrz", nested ones included, is removed first, so a rerun replaces it;
        /// the new one goes at index Count - 1, e.g. 2 in a map with three layers, or 0 in an empty
        /// map.
        /// </summary>
        private GroupLayer GetOrCreateGroupLayer(Map map)
        {
            string name = options.FeatureSource.Name + " Lyrz";

            GroupLayer existingLayer = map.FindLayers(name, true).OfType<GroupLayer>().FirstOrDefault();
            if (existingLayer != null)
                map.RemoveLayer(existingLayer);

            return LayerFactory.Instance.CreateGroupLayer(map, map.Layers.Count != 0 ? map.Layers.Count - 1 : 0, name);
        }

        private void DeleteGroupLayer(GroupLayer groupLayer)
        {
            groupLayer.Map.RemoveLayer(groupLayer);
        }

        /// <summary>
        /// A token is set only when the tracker also implements ICancellationSource; otherwise it
        /// stays null. The context carries all state for the run.
        /// </summary>
        private async Task SplitAsync(ICancelTracker cancelTracker, GroupLayer groupLayer)
        {
            SplitExecutionContext context = new SplitExecutionContext();
            context.Group = groupLayer;
            context.Builder = this;
            context.CancelTracker = cancelTracker;
            context.Input = options.FeatureSource;
            context.OutputType = options.OutputType;
            ICancellationSource cancellationSource = context.CancelTracker as ICancellationSource;
            context.CancellationToken = cancellationSource == null ? default(CancellationToken?) : cancellationSource.Token;
            context.StepIndex = 0;
            await QueuedTask.Run(new Func<Task>(context.ExecuteAsync));
        }

        #endregion Private methods

        #region Private types

        public sealed class LayerSource
        {
            public IEnumerable<FeatureClass> FeatureClasses { get; set; }

            public IEnumerable<FeatureLayer> FeatureLayers { get; set; }
        }

        internal sealed partial class SplitExecutionContext
        {
            /// <summary>
            /// Per-run state filled in by SplitAsync before ExecuteAsync is called.
            /// </summary>
            public FeatureSource Input;
            public GroupLayer Group;
            public SplitByAttributesBuilder Builder;
            public ICancelTracker CancelTracker;
            public int StepIndex;
            public SplitByAttributesOutputType OutputType;
            public CancellationToken? CancellationToken;
        }

        #endregion Private types
    }
}
