/*
 * Runs a data loader whose geometry type is fixed to Point, with the options passed straight to
 * the base class. ExecuteSynchronously builds a FeatureClassPointWriter from Source and a feature
 * class, applies a parameter to it, then runs it with the caller's cancel tracker.
 */
using SoldeVik.TelroDor.Core;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FeatureClassTask :
        DataLoaderBase<FeatureClassTaskOptions>
    {
        private bool _mEnabled;

        public FeatureClassTask(
            FeatureClassTaskOptions globalParameter) :
            base(GeometryType.Point, globalParameter)
        {
        }

        public override bool RequiresSpatialReference
        {
            get
            {
                return false;
            }
        }

        public bool Enabled
        {
            get
            {
                return _mEnabled;
            }
            set
            {
                _mEnabled = value;
            }
        }

        /// <summary>
        /// The writer is built and given its options before Run is called. The cancel tracker
        /// passes through unchanged, and the third argument is null.
        /// </summary>
        protected override void ExecuteSynchronously(ICancelTracker cancelTracker)
        {
            // The cast throws InvalidCastException if the returned object is not a FeatureClass.
            FeatureClassPointWriter writer =
                SingletonHolder027.CreateWriter(
                    Source, (FeatureClass)SingletonHolder026.GetFeatureClass(this));
            SingletonHolder029.SetOptions(writer, SingletonHolder028.GetParameter(this));
            SingletonHolder030.Run(writer, cancelTracker, null);
        }
    }
}
