/*
 * Holds the settings for turning features into points: the point kind, the direction, how many
 * points and at what interval, added to the shared conversion settings of the base class. All four
 * are plain stored values that stay zero until set.
 */
namespace SoldeVik.TelroDor.Tools.FeaturesToPoints
{
    public sealed class Features2PointsParameters : FeatureConversionParameters
    {
        #region fields

        private PointCategory _pointType;
        private PointDirection _pointDirectionType;
        private int _pointsNumber;
        private double _interval;

        #endregion

        #region properties

        public PointCategory PointType
        {
            get { return _pointType; }
            set { _pointType = value; }
        }

        public PointDirection PointDirectionType
        {
            get { return _pointDirectionType; }
            set { _pointDirectionType = value; }
        }
        
        public int PointsNumber
        {
            get { return _pointsNumber; }
            // Any int is stored, including zero or a negative value.
            set { _pointsNumber = value; }
        }

        public double Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }
        #endregion
    }
}
