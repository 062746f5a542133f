/*
 * Reads one column of an ArcGIS Row on the QueuedTask thread and wraps it, typed as T, in an
 * IFieldValue together with a provider for the field's metadata. The two overloads differ only in
 * looking the column up by position or by name. A DBNull cell produces a proxy without a value,
 * and its Value getter then throws.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using System;
using System.Threading.Tasks;

using AGP = ArcGIS.Core.Data;
using AgpRow = ArcGIS.Core.Data.Row;

namespace SoldeVik.TelroDor.Objects.Data
{
    internal static class FieldValueProxy
    {
        public static Task<IFieldValue<T>> ObtainFieldValueProxy<T>(this AgpRow agpRow, int index,
          Func<Task<IField>> fieldProviderFunc)
        {
            return QueuedTask.Run(() =>
            {
                IFieldValue<T> proxy = default(IFieldValue<T>);
                var value = agpRow[index];

                // DBNull, not C# null, is how the row reports an empty cell, so this check
                // separates missing values from real ones.
                if (value != DBNull.Value)
                {
                    // This is an unboxing cast, so T must match the stored runtime type exactly; a
                    // boxed int read as long throws InvalidCastException.
                    proxy = new AgpFieldValueProxy<T>(fieldProviderFunc, (T)value);
                }
                else
                {
                    proxy = new AgpFieldValueProxy<T>(fieldProviderFunc);
                }

                return proxy;
            });


        }
        public static Task<IFieldValue<T>> ObtainFieldValueProxy<T>(this AgpRow agpRow, string fieldName,
            Func<Task<IField>> fieldProviderFunc)
        {
            return QueuedTask.Run(() =>
            {
                IFieldValue<T> proxy = default(IFieldValue<T>);
                var value = agpRow[fieldName];

                if (value != DBNull.Value)
                {
                    proxy = new AgpFieldValueProxy<T>(fieldProviderFunc, (T)value);
                }
                else
                {
                    proxy = new AgpFieldValueProxy<T>(fieldProviderFunc);
                }

                return proxy;
            });


        }

        private class AgpFieldValueProxy<T> : IFieldValue<T>
        {
            private readonly T _value;
            private readonly IAsyncValue<IField> _field;
            private readonly bool _hasValue;

            /// <summary>
            /// The provider is handed to AsyncValue, not called in this constructor.
            /// </summary>
            public AgpFieldValueProxy(Func<Task<IField>> fieldProviderFunc)
            {
                _field = AsyncValue.CreateAsyncValue(fieldProviderFunc, false);
            }
            /// <summary>
            /// Chaining keeps Field set for both constructors; only this one marks the value as
            /// present.
            /// </summary>
            public AgpFieldValueProxy(Func<Task<IField>> fieldProviderFunc, T value)
                : this(fieldProviderFunc)
            {
                _value = value;
                _hasValue = true;
            }

            public IAsyncValue<IField> Field => _field;
            public bool HasValue => _hasValue;
            public T Value
            {
                get
                {
                    lock (this)
                    {

                        if (HasValue) 
                        {
                            return _value;
                        }

                        // Reading Value of an empty cell throws InvalidOperationException, so
                        // callers test HasValue first.
                        throw new InvalidOperationException();
                    }
                }
            }
        }
    }
}
