/*
 * Caches one float scale per device context handle: it is computed on the first read of Scale,
 * then reused.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class DpiScaleCache
    {
        private readonly nint deviceHandle;
        private float? scale;
        internal DpiScaleCache(nint handle)
        {
            deviceHandle = handle;
            scale = default(float?);
        }
        internal float Scale
        {
            get
            {
                // Only the first read creates a Graphics from the handle, and it disposes it right
                // away; later reads return the stored value without touching the device.
                if (!scale.HasValue)
                {
                    using (System.Drawing.Graphics graphics = global::System.Drawing.Graphics.FromHdc(deviceHandle))
                    {
                        scale = DpiReader.ezlm(graphics);
                    }
                }
                return scale.Value;
            }
        }
        internal nint DeviceHandle { get { return deviceHandle; } }
    }
}
