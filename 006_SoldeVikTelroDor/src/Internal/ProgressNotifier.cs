using System;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Hands progress on to the callback a tool gave it; the callback's answer says whether to go on.
    /// </summary>
    internal sealed class ProgressNotifier
    {
        private readonly Func<int, bool> callback;

        public ProgressNotifier(Func<int, bool> callback)
        {
            this.callback = callback;
        }

        public bool Step(int value)
        {
            return callback(value);
        }

        public bool Report(long value)
        {
            return callback((int)value);
        }
    }
}
