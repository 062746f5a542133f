/*
 * Attribute view model for date-time-with-offset values. The view sees a plain DateTime while the
 * base stores a DateTimeOffset. Reading drops the offset, and writing reattaches the offset
 * already stored, or zero when nothing is stored. No validator is registered here.
 */
using System;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed class DateTimeOffsetAttributeViewModel : AttributeViewModel
    {
        public DateTimeOffsetAttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute, parent)
        {
        }

        public DateTime Maximum { get; } = DateTime.MaxValue;
        public DateTime Minimum { get; } = DateTime.MinValue;

        public override object Value
        {
            get
            {
                if (base.Value is null)
                {
                    return null;
                }

                var baseValue = (DateTimeOffset)base.Value;


                return baseValue.DateTime;
            }
            set
            {
                if (value is not null)
                {
                    // A value that is not a DateTime, or whose Kind conflicts with the offset,
                    // throws here. The exception is caught, so the stored value stays as it was.
                    try
                    {
                        // Keeps the stored offset so that editing the clock time doesn't change
                        // the zone. For example, a stored +02:00 value edited to 10:00 becomes
                        // 10:00+02:00.
                        var offset = base.Value is null ? TimeSpan.Zero : ((DateTimeOffset)base.Value).Offset;

                        base.Value = new DateTimeOffset((DateTime)value, offset);
                    }
                    catch { }
                }
                else base.Value = null;
            }
        }

        internal override void Refresh()
        {
            this.OnPropertyChanged(nameof(Value), nameof(TypeName));
            base.Refresh();
        }
    }
}
