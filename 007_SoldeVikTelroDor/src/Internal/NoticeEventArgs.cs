/*
 * Carries a notice's title, message and detail as event data; the internal constructor sets all
 * three once, and the private setters keep them read-only to other code.
 */
using System;
using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class NoticeEventArgs : EventArgs
    {
        /// <summary>
        /// Hiding each backing field from the debugger view means an inspected instance shows only
        /// the public properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string title;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string message;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string detail;

        public string Title
        {
            get
            {
                return this.title;
            }
            private set
            {
                this.title = value;
            }
        }

        public string Message
        {
            get
            {
                return this.message;
            }
            private set
            {
                this.message = value;
            }
        }

        public string Detail
        {
            get
            {
                return this.detail;
            }
            private set
            {
                this.detail = value;
            }
        }

        /// <summary>
        /// Assigns through the private setters and stores every argument as given, null included,
        /// without checks.
        /// </summary>
        internal NoticeEventArgs(string title, string message, string detail)
        {
            this.Title = title;
            this.Message = message;
            this.Detail = detail;
        }
    }
}
