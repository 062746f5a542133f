/*
 * Holds a single named value with an optional unit label and renders it as text for display.
 * IsVisible starts as true and can be changed only inside the assembly.
 */
using ArcGIS.Core.Geometry;
using System.Threading.Tasks;

namespace SoldeVik.TelroDor.Tools.IdentifyPro
{
    public class GeometryAttribute : IAttribute
    {
        private readonly string unit;
        private readonly string name;
        private readonly object value;
        private bool isVisible = true;

        internal GeometryAttribute(string caption, object value, string unit = null)
        {
            this.name = caption;
            this.value = value;
            this.unit = unit;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }
        public object Value
        {
            get
            {
                return this.value;
            }
        }
        public bool IsVisible
        {
            get
            {
                return this.isVisible;
            }
            internal set
            {
                this.isVisible = value;
            }
        }
        public string GetFormattedValue()
        {
            object aValue = this.Value;
            string result;
            // DBNull is checked first, so a database null prints as "<Null>" even when a unit is
            // set. With no unit the value is converted alone; otherwise value and unit are joined
            // by one space, so 2.5 with unit "Meters" gives "2.5 Meters".
            if (System.DBNull.Value.Equals(aValue))
            {
                result = "<Null>";
            }
            else if (string.IsNullOrEmpty(this.unit))
            {
                result = System.Convert.ToString(aValue);
            }
            else
            {
                result = string.Format("{0} {1}", aValue, this.unit);
            }
            return result;
        }
        public Task<string> GetFormattedValueAsync()
        {
            // Returns an already completed task; the formatting runs synchronously on the caller's
            // thread.
            return Task.FromResult<string>(this.GetFormattedValue());
        }
    }
}
