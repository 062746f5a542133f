/*
 * Attribute view model for date-time values. The constructor registers a range validator with the
 * base class. Refresh raises change notifications for Value and TypeName before running the base
 * refresh. When the model's domain is a FeatureLayer2 that gives both a DateTime minimum and
 * maximum, the validator reports an out-of-range error that names those bounds. Otherwise it
 * checks the value against the DateTime type limits.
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
    public sealed class DateTimeAttributeViewModel : AttributeViewModel
    {
        /// <summary>
        /// Fixed bounds shown to the view; together they cover the whole DateTime range.
        /// </summary>
        public DateTime Maximum { get; } = DateTime.MaxValue;
        public DateTime Minimum { get; } = DateTime.MinValue;

        public DateTimeAttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute, parent)
        {
            this.AddValidator(this.ValidateDateTime);
        }

        internal override void Refresh()
        {
            this.OnPropertyChanged(nameof(Value), nameof(TypeName));
            base.Refresh();
        }

        private void ValidateDateTime()
        {
            if (this.Model.Value is not DateTime value)
            {
                return;
            }


            if (this.Model.Domain is FeatureLayer2 domain)
            {
                var minimum = domain.MinValue as DateTime?;
                var maximum = domain.MaxValue as DateTime?;

                // If either bound is null or not a DateTime, the domain is treated as unbounded:
                // no error is set and the type-limit check below is skipped too.
                if (minimum is null || maximum is null)
                {
                    return;
                }

                if (value < minimum || value > maximum)
                {
                    this.SetValueErrors(string.Format(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfRangeDomain, minimum, maximum));
                }
                return;
            }

            var min = DateTime.MinValue;
            var max = DateTime.MaxValue;
            if (value < min || value > max)
            {
                this.SetValueErrors(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfTypeDomain);
            }
        }
    }
}
