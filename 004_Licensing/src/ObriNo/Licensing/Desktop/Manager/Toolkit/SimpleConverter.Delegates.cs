/*
 * Runs the two delegates the converter is built from.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System;
    using System.Globalization;

    public sealed partial class SimpleConverter<TInput, TOutput>
    {
        public SimpleConverter(Func<TInput, TOutput> convertMethod, Func<TOutput, TInput> convertBackMethod = null)
        {
            this.ConvertMethod = convertMethod;
            this.ConvertBackMethod = convertBackMethod;
        }

        protected override TOutput Convert(TInput input)
        {
            return this.ConvertMethod(input);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (this.ConvertBackMethod == null)
            {
                throw new NotSupportedException();
            }
            return this.ConvertBackMethod((TOutput)value);
        }
    }
}
