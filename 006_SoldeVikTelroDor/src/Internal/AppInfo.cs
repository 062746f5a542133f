/*
 * Keeps one shared AppInfo object, built by tmm on the first read of Instance and cached in a
 * static field. Its configuration and Guid are exposed through read-only properties.
 */
using System;
using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class AppInfo
    {
        public const string ApplicationId = "4f096f62-91c7-48e0-b05c-a95aeddc64ea";

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static AppInfo instance;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly EntityCollection configuration;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte[] data;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid id;

        /// <summary>
        /// Only the first read, when no object is stored yet, calls tmm. Every later read returns
        /// the cached object.
        /// </summary>
        internal static AppInfo Instance
        {
            get
            {
                AppInfo current = instance;
                if (current == null)
                {
                    current = SharedInstanceHolder098.tmm();
                    instance = current;
                }
                return current;
            }
        }

        /// <summary>
        /// The field is readonly, so it can only be set during construction, and this getter always
        /// returns that same collection.
        /// </summary>
        internal EntityCollection Configuration
        {
            get
            {
                return configuration;
            }
        }

        internal Guid Id
        {
            get
            {
                return id;
            }
        }
    }
}
