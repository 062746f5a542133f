/*
 * Converter built from two delegates, one mapping input to output and one mapping output back to
 * input.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System;

    public sealed partial class SimpleConverter<TInput, TOutput> : BaseConverter<TInput, TOutput>
    {
        private Func<TInput, TOutput> ConvertMethod;
        private Func<TOutput, TInput> ConvertBackMethod;
    }
}
