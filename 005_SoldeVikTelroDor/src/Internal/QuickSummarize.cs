/*
 * Holds extent and field settings as a plain property bag, and computes a combined envelope from
 * two source lists. ComputeEnvelopeAsync resolves each list to a feature source on the calling
 * thread, stores lists and sources in an EnvelopeJob, and queues the job's ComputeEnvelope with
 * QueuedTask.Run. The job takes an extent from each source, passing whether its list has a
 * selection, then unions the two extents and serializes the result.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Setters store values as given, with no checks.
    /// </summary>
    internal sealed class FieldMappingSettings : RasterDatasetInfo
    {
        private FeatureSource _extent;
        private bool _isExtentEnabled;
        private string _valueFieldName;
        private FeatureSource _fallbackExtent;
        private bool _isFallbackEnabled;
        private double _tolerance;

        public FeatureSource Extent
        {
            get { return _extent; }
            set { _extent = value; }
        }
        public bool IsExtentEnabled
        {
            get { return _isExtentEnabled; }
            set { _isExtentEnabled = value; }
        }
        public string ValueFieldName
        {
            get { return _valueFieldName; }
            set { _valueFieldName = value; }
        }
        public FeatureSource FallbackExtent
        {
            get { return _fallbackExtent; }
            set { _fallbackExtent = value; }
        }
        public bool IsFallbackEnabled
        {
            get { return _isFallbackEnabled; }
            set { _isFallbackEnabled = value; }
        }
        public double Tolerance
        {
            get { return _tolerance; }
            set { _tolerance = value; }
        }
    }
    internal static class EnvelopeCalculator
    {
        /// <summary>
        /// Both lookups run before queuing, so only the extent work runs inside QueuedTask.Run.
        /// </summary>
        public static Task<IEnvelope> ComputeEnvelopeAsync(SourceItemList a, SourceItemList b)
        {
            var job = new EnvelopeJob();
            job.InputA = a;
            job.InputB = b;
            IDataSource sourceA = InstanceHolder4628.GetDataSource(job.InputA);
            job.ProjectedA = SelfHolder0333.GetFeatureSource(sourceA);
            IDataSource sourceB = InstanceHolder4628.GetDataSource(job.InputB);
            job.ProjectedB = SelfHolder0333.GetFeatureSource(sourceB);

            return QueuedTask.Run<IEnvelope>(job.ComputeEnvelope);
        }
        #region "Helper Classes"
        /// <summary>
        /// Carries the inputs and their resolved sources into the queued delegate; its fields are
        /// set once before the run.
        /// </summary>
        internal sealed class EnvelopeJob
        {
            public FeatureSource ProjectedA;
            public SourceItemList InputA;
            public FeatureSource ProjectedB;
            public SourceItemList InputB;

            internal IEnvelope ComputeEnvelope()
            {
                // A missing first source or a null first extent yields null, and the second input
                // is then never examined.
                Envelope first = ProjectedA != null
                    ? InstanceHolder37411.GetExtent(ProjectedA, DataSourceChecker.HasSelection(InputA), null, false)
                    : null;
                if (first == null)
                    return null;
                Envelope second = ProjectedB != null
                    ? InstanceHolder37411.GetExtent(ProjectedB, DataSourceChecker.HasSelection(InputB), null, false)
                    : null;
                // Without a second extent the result covers the first one alone.
                if (second == null)
                    return EnvelopeJsonSerializer.FromEnvelope(first);

                // The union spans both extents, so the returned envelope covers either input.
                return EnvelopeJsonSerializer.FromEnvelope(first.Union(second));
            }
        }

        #endregion        
    }
}
