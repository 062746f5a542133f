/*
 * Holds column indexes for near-analysis fields, one integer per field. Every index starts at -1
 * and stays there until a caller assigns the real position.
 */
namespace SoldeVik.TelroDor.Tools.Near
{
    public class NearFieldIndexesHolder
    {
        private int _distance;
        private int _fid;
        /// <summary>
        /// The Input-prefixed indexes (fid, X, Y) are stored separately from their unprefixed
        /// counterparts, so each pair can point at different columns.
        /// </summary>
        private int _inputFid;
        private int _datasetPath;
        private int _x;
        private int _y;
        private int _inputX;
        private int _inputY;
        private int _angle;
        private int _distanceAlong;
        private int _lineSide;

        public NearFieldIndexesHolder()
        {
            // All eleven indexes share the -1 sentinel. Anything reading them should treat a
            // negative value as "no such column" before using it as a field position.
            this._distance = this._fid = this._inputFid = this._datasetPath = this._x = this._y =
                this._inputX = this._inputY = this._angle = this._distanceAlong = this._lineSide = -1;
        }

        public int Distance
        {
            get => this._distance;
            set => this._distance = value;
        }

        public int Fid
        {
            get => this._fid;
            set => this._fid = value;
        }

        public int InputFid
        {
            get => this._inputFid;
            set => this._inputFid = value;
        }

        public int DatasetPath
        {
            get => this._datasetPath;
            set => this._datasetPath = value;
        }

        public int X
        {
            get => this._x;
            set => this._x = value;
        }

        public int Y
        {
            get => this._y;
            set => this._y = value;
        }

        public int InputX
        {
            get => this._inputX;
            set => this._inputX = value;
        }

        public int InputY
        {
            get => this._inputY;
            set => this._inputY = value;
        }

        public int Angle
        {
            get => this._angle;
            set => this._angle = value;
        }

        public int DistanceAlong
        {
            get => this._distanceAlong;
            set => this._distanceAlong = value;
        }

        public int LineSide
        {
            get => this._lineSide;
            set => this._lineSide = value;
        }
    }
}
