/*
 * Holds a time choice and its begin and end values as raw strings, with no parsing or checks.
 * Readers interpret them according to Type.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class TimeOptions
    {
        private KmlTimeType type;

        /// <summary>
        /// Both bounds stay null until assigned.
        /// </summary>
        private string beginValue;

        private string endValue;

        public KmlTimeType Type
        {
            get { return type; }
            set { type = value; }
        }

        public string BeginValue
        {
            get { return beginValue; }
            set { beginValue = value; }
        }

        public string EndValue
        {
            get { return endValue; }
            set { endValue = value; }
        }
    }
}
