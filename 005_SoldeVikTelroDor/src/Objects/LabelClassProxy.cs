/*
 * Wraps a map label class in an adapter that callers receive as a task of ILabelClass. The scale
 * limits are read once at construction, while the name is read through a delegate. The setters
 * push new limits to the wrapped label class on a background task.
 */
using ArcGIS.Desktop.Internal.GeoProcessing;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System.Threading.Tasks;
using SoldeVik.Common;

namespace SoldeVik.TelroDor.Objects
{
    internal static class LabelClassProxy
    {
        /// <summary>
        /// Extension method on LabelClass: builds the adapter and hands it back typed as
        /// ILabelClass through AsTask.
        /// </summary>
        internal static Task<ILabelClass> ObtainProxy(this LabelClass agpLabelClass)
        {
            return new AgpLabelClassProxy(agpLabelClass)
                .AsTask<ILabelClass>();
        }

        private class AgpLabelClassProxy : ProxyBase<LabelClass>, ILabelClass, INamedAsync, IScaleBounds
        {
            private readonly LabelClass _agpLablClass;
            private readonly IAsyncValue<string> _nameAsyncProp;
            /// <summary>
            /// Snapshots taken in the constructor; SetMinScale and SetMaxScale do not refresh them,
            /// so MinScale and MaxScale keep the values read at creation.
            /// </summary>
            private readonly double _minScale, _maxScale;

            public AgpLabelClassProxy(LabelClass labelClass)
                : base(labelClass)
            {
                _agpLablClass = labelClass;
                this._minScale = _agpLablClass.GetMinimumScale();
                this._maxScale = _agpLablClass.GetMaximumScale();

                // The lambda reads the wrapped label class's Name when the async property
                // evaluates it, not at construction.
                _nameAsyncProp = AgpAsyncProperty.CreateMutableAsyncProp<string>
                    (() => _agpLablClass.Name, true);
            }

#region ILabelClass Members

            public IAsyncValue<string> Name
            {
                get
                {
                    return _nameAsyncProp;
                }
            }

            public double MinScale
            {
                get
                {
                    return _minScale;
                }
            }

            public double MaxScale
            {
                get
                {
                    return _maxScale;
                }
            }

            public Task SetMinScale(double scale)
            {
                // Runs on a QueuedTask.Run task, so the change is applied only when the
                // returned task completes; await it before reading the label class again.
                return QueuedTask.Run(() =>
                    _agpLablClass.SetMinimumScale(scale));
            }

            public Task SetMaxScale(double scale)
            {
                return QueuedTask.Run(() =>
                    _agpLablClass.SetMaximumScale(scale));
            }

#endregion
        }
    }
}
