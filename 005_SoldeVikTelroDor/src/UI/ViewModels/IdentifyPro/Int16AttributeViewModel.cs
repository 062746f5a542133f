/*
 * Attribute view model for 16-bit integer values, shown to the view as doubles and stored as
 * Int16. Reads widen the stored value to double. Writes convert back with Convert.ToInt16, and a
 * value that can't be converted leaves the stored value unchanged. A registered validator checks
 * the value against a FeatureLayer2 domain's bounds when there is one, and otherwise against the
 * Int16 limits.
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
    public sealed class Int16AttributeViewModel : AttributeViewModel
    {
        /// <summary>
        /// Bounds are typed double to match the double that the Value getter returns; they hold
        /// -32768 and 32767.
        /// </summary>
        public double Maximum { get; } = short.MaxValue;
        public double Minimum { get; } = short.MinValue;

        public Int16AttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute, parent)
        {
            this.AddValidator(this.ValidateShort);
        }

        public override object Value
        {
            get => base.Value is null ? null : Convert.ToDouble(base.Value);
            set
            {
                if (value is not null)
                {
                    try
                    {
                        // Convert.ToInt16 rounds fractional input to the nearest even integer, so
                        // 2.5 stores 2 and 3.5 stores 4. Input above 32767 or below -32768 throws
                        // and is dropped.
                        base.Value = Convert.ToInt16(value);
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

        private void ValidateShort()
        {
            if (this.Model.Value is null)
            {
                return;
            }

            var value = Convert.ToInt16(this.Model.Value);

            if (this.Model.Domain is FeatureLayer2 domain)
            {
                // Domain bounds are narrowed to Int16 so that they compare with the value in the
                // same type.
                var minimum = Convert.ToInt16(domain.MinValue);
                var maximum = Convert.ToInt16(domain.MaxValue);

                if (value < minimum || value > maximum)
                {
                    this.SetValueErrors(string.Format(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfRangeDomain, minimum, maximum));
                }
                return;
            }

            var min = short.MinValue;
            var max = short.MaxValue;
            if (value < min || value > max)
            {
                this.SetValueErrors(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfTypeDomain);
            }
        }
    }
}
