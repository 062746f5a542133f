/*
 * Provides editable view models for 32-bit integer, 64-bit integer and single-precision
 * attributes, all built on the same pattern. Each constructor registers a validator through
 * AddValidator. The Value getter widens the stored number to double, the same type as Maximum and
 * Minimum, and the setter converts the incoming value back to the field's own type. The validator
 * checks the model's value against a FeatureLayer2 domain's limits when one is set, and otherwise
 * against the type's own range. Refresh raises change notifications for two properties before
 * running the base refresh.
 */
using System;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels.IdentifyPro
{
    public sealed class Int32AttributeViewModel : AttributeViewModel
    {
        /// <summary>
        /// Both bounds are doubles, and every int converts to double exactly.
        /// </summary>
        public double Maximum { get; } = int.MaxValue;
        public double Minimum { get; } = int.MinValue;
        public Int32AttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute, parent)
        {
            this.AddValidator(ValidateInt);
        }

        public override object Value
        {
            // A non-null value comes back as a boxed double and a missing one as a null reference,
            // so readers never get an int from this property.
            get => (base.Value is not null) ? Convert.ToDouble(base.Value) : (int?)null;
            set
            {
                if (value is null)
                {
                    base.Value = null;
                }
                else
                {
                    // Convert.ToInt32 rounds fractions to the nearest even integer, so 2.5 gives 2
                    // and 3.5 gives 4. A number outside the int range, such as 3000000000, or text
                    // that does not parse throws, and the empty catch then keeps the previous
                    // value.
                    try
                    {
                        base.Value = Convert.ToInt32(value);
                    }
                    catch { }
                }
            }
        }

        internal override void Refresh()
        {
            OnPropertyChanged(StringResourceDecoder.Decrypt("", 61122), StringResourceDecoder.Decrypt("", 57914));
            base.Refresh();
        }

        private void ValidateInt()
        {
            var value = this.Model.Value;
            // The body returns at once, so a null value skips validation and sets no error.
            while (value is null)
            {
                return;
            }

            var val = Convert.ToInt32(value);

            switch (this.Model.Domain)
            {
                // With a domain of 0 to 10, a value of 12 sets an error formatted with 0 and 10,
                // while values equal to either bound pass.
                case FeatureLayer2 typeDefIn:
                    int maxValue = Convert.ToInt32(typeDefIn.MaxValue);
                    int minValue = Convert.ToInt32(typeDefIn.MinValue);
                    if (val < minValue || val > maxValue)
                        this.SetValueErrors(string.Format(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfRangeDomain, minValue, maxValue));
                    break;
                default:
                    if (val < int.MinValue || val > int.MaxValue)
                        this.SetValueErrors(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfTypeDomain);
                    break;
            }
        }
    }

    public sealed class Int64AttributeViewModel : AttributeViewModel
    {
        /// <summary>
        /// As a double, long.MaxValue rounds to 2^63, so these bounds only approximate the long
        /// limits.
        /// </summary>
        public double Maximum { get; } = long.MaxValue;
        public double Minimum { get; } = long.MinValue;
        public Int64AttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute, parent)
        {
            this.AddValidator(ValidateLong);
        }

        public override object Value
        {
            get => (base.Value is not null) ? Convert.ToDouble(base.Value) : (long?)null;
            set
            {
                if (value is null)
                {
                    base.Value = null;
                }
                else
                {
                    try
                    {
                        // This follows the int rules over the long range: fractions round to the
                        // nearest even number, and a failed conversion leaves the value unchanged.
                        base.Value = Convert.ToInt64(value);
                    }
                    catch { }
                }
            }
        }

        internal override void Refresh()
        {
            OnPropertyChanged(StringResourceDecoder.Decrypt("", 59235), StringResourceDecoder.Decrypt("", 62931));
            base.Refresh();
        }

        private void ValidateLong()
        {
            var value = this.Model.Value;
            while (value is null)
            {
                return;
            }

            var val = Convert.ToInt64(value);

            switch (this.Model.Domain)
            {
                case FeatureLayer2 typeDefIn:
                    // The domain limits are converted to long, so a fractional domain bound is
                    // rounded before the comparison.
                    long maxValue = Convert.ToInt64(typeDefIn.MaxValue);
                    long minValue = Convert.ToInt64(typeDefIn.MinValue);
                    if (val < minValue || val > maxValue)
                        this.SetValueErrors(string.Format(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfRangeDomain, minValue, maxValue));
                    break;
                default:
                    if (val < long.MinValue || val > long.MaxValue)
                        this.SetValueErrors(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfTypeDomain);
                    break;
            }
        }
    }

    public sealed class SingleAttributeViewModel : AttributeViewModel
    {
        public double Maximum { get; } = float.MaxValue;
        public double Minimum { get; } = float.MinValue;
        public SingleAttributeViewModel(IFieldInfo attribute, AttributesViewModel parent) : base(attribute, parent)
        {
            this.AddValidator(ValidateFloat);
        }

        public override string TypeName
        {
            get
            {
                // The body returns, so this is a single check. With Length 8, Precision 2 and a
                // period as the culture's decimal separator, the name becomes the base name, a
                // fixed text, 8.2 and a closing fixed text. A Precision of 0 or below drops the .2
                // part, and a Length of 0 or below returns the base name alone.
                int length = Model.Length;
                while (length > 0)
                {
                    int precision = Model.Precision;
                    var precString = precision <= 0 ? string.Empty : $"{System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator}{precision}";
                    return $"{base.TypeName}{StringResourceDecoder.Decrypt("", 62664)}{length}{precString}{StringResourceDecoder.Decrypt("", 62473)}";
                }

                return base.TypeName;
            }
        }

        public override object Value
        {
            get => (base.Value is not null) ? Convert.ToDouble(base.Value) : (double?)null;
            set
            {
                if (value is null)
                {
                    base.Value = null;
                }
                else
                {
                    try
                    {
                        // Convert.ToSingle throws on text that does not parse, and the empty catch
                        // keeps the old value.
                        base.Value = Convert.ToSingle(value);
                    }
                    catch { }
                }
            }
        }

        internal override void Refresh()
        {
            OnPropertyChanged(StringResourceDecoder.Decrypt("", 58801), StringResourceDecoder.Decrypt("", 60594));
            base.Refresh();
        }

        private void ValidateFloat()
        {
            var value = this.Model.Value;
            while (value is null)
            {
                return;
            }

            // The value and both domain limits are compared as float, so a double domain bound is
            // rounded to float first.
            var val = Convert.ToSingle(value);

            switch (this.Model.Domain)
            {
                case FeatureLayer2 typeDefIn:
                    float maxValue = Convert.ToSingle(typeDefIn.MaxValue);
                    float minValue = Convert.ToSingle(typeDefIn.MinValue);
                    if (val < minValue || val > maxValue)
                        this.SetValueErrors(string.Format(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfRangeDomain, minValue, maxValue));
                    break;

                default:
                    if (val < float.MinValue || val > float.MaxValue)
                        this.SetValueErrors(IdentifyProResources.IdentifyPro_Attributes_Error_OutOfTypeDomain);
                    break;
            }
        }
    }
}
