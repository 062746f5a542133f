/*
 * Holds a mutable record of one tool run: its name, display name, description, message, start and
 * end times, optional duration and result. Field names differ from property names; ToolDisplayName
 * is stored in categories and Description in item. Duration is set by the caller and is never
 * computed from Start and End.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
    public sealed class ToolRunInfo
    {
        private  string tool;
        private  string categories;
        private  string item;
        private  string msg;
        private  DateTime start;
        private  DateTime Finish;
        private  TimeSpan ?Elapsed;
        private  Core.ToolResult result;
        public ToolRunInfo()
        {
        }

        public string Name { get => tool; set => tool = value; }
        public string ToolDisplayName { get => categories; set => categories = value; }
        public string Description { get => item; set => item = value; }
        public string Message { get => msg; set => msg = value; }
        public DateTime Start { get => start; set => start = value; }
        public DateTime End { get => Finish; set => Finish = value; }
        public TimeSpan ?Duration { get => Elapsed; set => Elapsed = value; }
        public Core.ToolResult Result { get => result; set => result = value; }
    }
}
