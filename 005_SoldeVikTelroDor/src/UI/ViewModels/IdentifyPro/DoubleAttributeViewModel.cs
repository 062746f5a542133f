/*
 * Attribute view model for double-precision values that adds a precision-aware type label and a
 * range validator. TypeName adds the model's precision to the base label. When the scale is
 * positive, it also adds the current culture's decimal separator followed by the scale. The
 * validator converts the model value to double. When the domain is a FeatureLayer2, it reports an
 * out-of-range error that names the domain bounds; otherwise it checks against the double limits.
 */
using System;
using System.Globalization;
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
    public sealed class DoubleAttributeViewModel : AttributeViewModel
    {
        public double Maximum { get; } = double.MaxValue;
        public double Minimum { get; } = double.MinValue;

        public override string TypeName
        {
            get
            {
                var precision = Model.Precision;
                // A precision of zero or less means no precision is known, so the base label is
                // returned unchanged.
                if (precision <= 0)
                {
                    return base.TypeName;
                }

                // Example: with base label "X", precision 10, scale 2 and a comma decimal
                // separator, the label is "X10,2". With scale 0 it is "X10".
                var scale = Model.Scale switch
                {
                    var value when value > 0 => $"{NumberFormatInfo.CurrentInfo.NumberDecimalSeparator}{value}",
                    _ => string.Empty,
                };

                return $"{base.TypeName}{precision}{scale}";
            }
        }

        public DoubleAttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute, parent)
        {
            this.AddValidator(this.ValidateDouble);
        }

        internal override void Refresh()
        {
            this.OnPropertyChanged(nameof(Value), nameof(TypeName));
            base.Refresh();
        }

        private void ValidateDouble()
        {
            if (this.Model.Value is null)
            {
                return;
            }

            var value = Convert.ToDouble(this.Model.Value);

            if (this.Model.Domain is FeatureLayer2 domain)
            {
                // Domain bounds are converted to double so that integer and other numeric domains
                // compare directly with the value.
                var minimum = Convert.ToDouble(domain.MinValue);
                var maximum = Convert.ToDouble(domain.MaxValue);

                if (value < minimum || value > maximum)
                {
                    this.SetValueErrors(string.Format(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfRangeDomain, minimum, maximum));
                }
                return;
            }

            var min = double.MinValue;
            var max = double.MaxValue;
            if (value < min || value > max)
            {
                this.SetValueErrors(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfTypeDomain);
            }
        }
    }
}
