/*
 * Generic bases for WPF value converters, both implementing IValueConverter: subclasses supply a
 * strongly typed Convert, either from the input alone or from the input plus a typed parameter;
 * protected constructors let only subclasses build them.
 */
namespace ObriNo.Licensing.Desktop.Manager.Toolkit
{
    using System;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Data;

    public abstract partial class BaseConverter<TInput, TOutput> : IValueConverter
    {
        protected BaseConverter()
        {
        }

        protected abstract TOutput Convert(TInput input);
    }

    public abstract partial class BaseConverter<TInput, TOutput, TParam> : IValueConverter
    {
        protected Type TargetType;

        protected BaseConverter()
        {
        }

        protected abstract TOutput Convert(TInput input, TParam parameter);
    }
}
