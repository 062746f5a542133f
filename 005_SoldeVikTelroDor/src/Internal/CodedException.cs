/*
 * An exception that can carry an optional numeric issue ID; once one is set, its Message reports
 * only that ID instead of the base text.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class CodedException : Exception
    {
        #region Variable declarations

        /// <summary>
        /// Stays null unless the long constructor or the ErrorCode setter assigns it.
        /// </summary>
        private long? issid;

        #endregion

        public CodedException() { }

        public CodedException(long issid) : base()
        {
            this.issid = issid;
        }

        public CodedException(string message) : base(message) { }

        #region Class properties

        public long? ErrorCode
        {
            get { return this.issid; }
            set { this.issid = value; }
        }

        public override string Message
        {
            get
            {
                var id = ErrorCode;
                // Without an ID, the text given to the string constructor is returned.
                if (!id.HasValue)
                    return base.Message;
                else
                    return " Issue ID = " + ErrorCode.Value;
            }
        }

        #endregion

    }
}
