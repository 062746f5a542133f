/*
 * Base for WPF multi-value converters; subclasses turn an array of typed inputs and a typed
 * parameter into one typed output.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System;
    using System.Windows.Data;

    public abstract partial class BaseMultiConverter<TInput, TOutput, TParam> : IMultiValueConverter
    {
        protected BaseMultiConverter()
        {
        }

        protected abstract TOutput Convert(TInput[] input, TParam parameter);
    }
}
