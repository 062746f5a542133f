using System;
using System.Runtime.InteropServices;

namespace SoldeVik.Algorithms.Core.Tools.Utilities
{
    /// <summary>
    /// Base of the algorithm classes: drives one Native engine, hands it each input record that
    /// GetNextGeometryBuffer supplies (pinned until the next one), and reports progress to the progressor.
    /// </summary>
    public abstract class BaseAlgorithm : IDisposable
    {
        private readonly Native _native;
        private readonly Algorithm _algorithm;
        private readonly Native.ProgressorHandler _progressor;
        private readonly Native.GetNextGeometryDelegate _getNextGeometry;
        private GCHandle _gcHandle;
        private bool _disposed;

        protected BaseAlgorithm(Solver solver, Algorithm algorithm, CancellationDelegate progressor)
        {
            _native = new Native((int)solver);
            _algorithm = algorithm;
            _progressor = percents => progressor == null || progressor(percents);
            _getNextGeometry = GetNextGeometry;
            _native.SetAccessor(algorithm, _getNextGeometry);
        }

        protected int Preprocess(byte[] header)
        {
            return _native.Preprocess(header, _algorithm, _progressor);
        }

        protected byte[] GetResultGeometryBuffer()
        {
            return _native.GetResultGeometry(_algorithm, _progressor);
        }

        /// <summary>
        /// One-shot call: the input holds the header and the geometry, the result comes back whole.
        /// </summary>
        protected byte[] Execute(byte[] input)
        {
            return _native.GetQueryResult(_algorithm, input, _progressor);
        }

        protected virtual byte[] GetNextGeometryBuffer()
        {
            return null;
        }

        private IntPtr GetNextGeometry()
        {
            FreeHandle();
            var buffer = GetNextGeometryBuffer();
            if (buffer == null)
                return IntPtr.Zero;
            _gcHandle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            return _gcHandle.AddrOfPinnedObject();
        }

        private void FreeHandle()
        {
            if (_gcHandle.IsAllocated)
                _gcHandle.Free();
        }

        public virtual void Dispose()
        {
            if (_disposed)
                return;
            _native.Finish();
            FreeHandle();
            _disposed = true;
        }
    }
}
