/*
 * Holds the settings for a feature class task as mutable properties on top of FeatureSourceInfo: a
 * source, skip and recursion flags, and the inputs for an intersection points step. The empty
 * constructor sets nothing, so references start null and flags start false until a caller assigns
 * them.
 */
namespace SoldeVik.TelroDor.Internal
{
    internal sealed class FeatureClassTaskOptions : FeatureSourceInfo
    {
        private FeatureSource _mSettings;

        private bool _mSkipExisting;

        private bool _mRecursive;

        public FeatureClassTaskOptions()
        {
        }

        public FeatureSource Settings
        {
            get
            {
                return _mSettings;
            }
            set
            {
                _mSettings = value;
            }
        }

        public bool SkipExisting
        {
            get
            {
                return _mSkipExisting;
            }
            set
            {
                _mSkipExisting = value;
            }
        }

        public bool Recursive
        {
            get
            {
                return _mRecursive;
            }
            set
            {
                _mRecursive = value;
            }
        }

        // The intersection points task: the overlay features, whose selection it reads, and whether it drops repeated points.
        public FeatureSource OverlayRows { get; set; }

        public bool OverlayUseSelection { get; set; }

        /// <summary>
        /// InputHasZ and OverlayHasZ are set separately, so the input and overlay features can
        /// differ in whether they carry Z values.
        /// </summary>
        public bool InputHasZ { get; set; }

        public bool OverlayHasZ { get; set; }

        public bool RemoveDuplicates { get; set; }
    }
}
