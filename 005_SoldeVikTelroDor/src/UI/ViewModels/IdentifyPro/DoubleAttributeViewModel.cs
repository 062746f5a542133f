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
                var precision = Model.Precision();
                if (precision <= 0)
                {
                    return base.TypeName;
                }

                var scale = Model.Scale() switch
                {
                    var value when value > 0 => $"{NumberFormatInfo.CurrentInfo.NumberDecimalSeparator}{value}",
                    _ => string.Empty,
                };

                return $"{base.TypeName}{precision}{scale}";
            }
        }

        public DoubleAttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute, parent)
        {
            this.AddBinding(this.ValidateDouble);
        }

        internal override void Refresh()
        {
            this.Notify(() => this.Value, () => this.TypeName);
            this.NotifyDataChange();
        }

        private void ValidateDouble()
        {
            if (this.Model.Value is null)
            {
                return;
            }

            var value = Convert.ToDouble(this.Model.Value);

            if (this.Model.ValidValues is FeatureLayer2 domain)
            {
                var minimum = Convert.ToDouble(domain.MinimumValue);
                var maximum = Convert.ToDouble(domain.MaximumValue);

                if (value < minimum || value > maximum)
                {
                    this.SetException(string.Format(Strings.ValidationDomain, minimum, maximum));
                }
                return;
            }

            var min = double.MinValue;
            var max = double.MaxValue;
            if (value < min || value > max)
            {
                this.SetException(Strings.ValidationRange);
            }
        }
    }
}
