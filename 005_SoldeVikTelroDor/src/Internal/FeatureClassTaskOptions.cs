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
    }
}
