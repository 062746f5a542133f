using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    #region PropertyDescriptors

    /// <summary>
    /// Integer property descriptor that only accepts values between a minimum and a maximum.
    /// </summary>
    internal sealed class RangedIntProperty : ValueDescriptor<int>, IItemChangeNotifier
    {
        private readonly int _min;
        private readonly int _max;

        /// <summary>
        /// Initializes a new instance of an int type PropertyDescriptor.
        /// </summary>
        /// <param name="name">The name option.</param>
        /// <param name="attrs">The GP parameter attributes.</param>
        /// <param name="min">The min value.</param>
        /// <param name="max">The max value.</param>
        public RangedIntProperty(string name, Attribute[] attrs, int min = 0, int max = int.MaxValue)
          : base(name, attrs)
        {
            _min = min;
            _max = max;
        }

        public RangedIntProperty(string name, int codeValue, Attribute[] attrs, int min = 0, int max = int.MaxValue)
          : base(name, codeValue, attrs)
        {
            _min = min;
            _max = max;
        }

        public RangedIntProperty(PropertyDescriptor innerProperty, int min, int max) : base(innerProperty)
        {
            _min = min;
            _max = max;
        }

        public RangedIntProperty(PropertyDescriptor innerProperty, int codeValue, int min, int max) : base(innerProperty, codeValue)
        {
            _min = min;
            _max = max;
        }

        public RangedIntProperty(PropertyDescriptor innerProperty) : base(innerProperty)
        {
            _min = 0;
            _max = int.MaxValue;
        }

        public RangedIntProperty(PropertyDescriptor innerProperty, int codeValue) : base(innerProperty, codeValue)
        {
            _min = 0;
            _max = int.MaxValue;
        }

        /// <summary>
        /// When overridden in a derived class, gets the type of the component this property is bound to.
        /// </summary>
        public override Type ComponentType
        {
            get { return typeof(RangedIntProperty); }
        }

        /// <summary>
        /// Sets the value of the component to a different value.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="value"></param>
        public override void SetValue(object component, object value)
        {
            var newValue = (int)value;
            if (Value == newValue)
                return;
            if (newValue < 0)
            {
                RaiseValueChanged(Name, string.Format(aopp.fdew(), DisplayName), null);
                return;
            }
            if (newValue < _min || newValue > _max)
            {
                RaiseValueChanged(Name, string.Format(aopy.fdfo(), DisplayName, _min, _max), null);
                return;
            }
            Value = newValue;
            OnValueChanged(component, new PropertyChangedEventArgs(Name));
        }

        /// <summary>
        /// Determines a value indicating whether the value of this property needs to be persisted. 
        /// </summary>
        /// <param name="component">The component with the property to be examined for persistence.</param>
        /// <returns>
        /// true if the property should be persisted; otherwise false. 
        /// </returns>
        public override bool ShouldSerializeValue(object component)
        {
            var attr = Attributes.OfType<DefaultValueAttribute>().FirstOrDefault();
            if (attr == null)
                return false;
            return !(Value == (int)attr.Value);
        }

        public event EventHandler<ErrorEventArgs> ValueChanged;

        event EventHandler<ErrorEventArgs> IItemChangeNotifier.ChildChanged { add => ValueChanged += value; remove => ValueChanged -= value; }

        protected void RaiseValueChanged(string name, string message, Exception exception = null)
        {
            var handler = ValueChanged;
            if (handler != null)
            {
                handler(this, new ErrorEventArgs(name, message, exception));
            }
        }
    }

    internal sealed class ConverterIntProperty : ValueDescriptor<int>
    {
        /// <summary>
        /// Initializes a new instance of an int type PropertyDescriptor.
        /// </summary>
        /// <param name="name">The name option.</param>
        /// <param name="codeValue">The code value.</param>
        /// <param name="attrs">The GP parameter attributes.</param>
        public ConverterIntProperty(string name, int codeValue, Attribute[] attrs)
          : base(name, codeValue, attrs)
        {
        }

        public ConverterIntProperty(PropertyDescriptor innerProperty) : base(innerProperty)
        {
        }

        public ConverterIntProperty(PropertyDescriptor innerProperty, int codeValue) : base(innerProperty, codeValue)
        {
        }

        /// <summary>
        /// Determines a value indicating whether the value of this property needs to be persisted. 
        /// </summary>
        /// <param name="component">The component with the property to be examined for persistence.</param>
        /// <returns>
        /// true if the property should be persisted; otherwise false. 
        /// </returns>
        public override bool ShouldSerializeValue(object component)
        {
            var attr = Attributes.OfType<DefaultValueAttribute>().FirstOrDefault();
            if (attr == null)
                return false;
            return !(Value == (int)attr.Value);
        }

        public override TypeConverter Converter => aoqa.fdfs();
    }

    #endregion

    internal sealed class ErrorEventArgs2 : EventArgs
    {
        private string _message;
        private Exception _innerException;

        public string Message
        {
            get { return _message; }
            private set { _message = value; }
        }

        public Exception InnerException
        {
            get { return _innerException; }
            private set { _innerException = value; }
        }

        public ErrorEventArgs2(string message, Exception innerException = null)
        {
            Message = message;
            InnerException = innerException;
        }
    }

    #region bool

    /// <summary>
    /// Represents a type converter for bool properties as a dictionary so as to render drop-down <see langword="boolean"/> type list in the extended view properties grid.
    /// </summary>
    internal sealed class BooleanTextConverter : BooleanConverter
    {
        readonly Dictionary<bool, string> _boolDict;

        /// <summary>
        /// Initializes the dictionary with literal strings for <see langword="true"/> and <see langword="false"/> representation.
        /// </summary>
        public BooleanTextConverter()
        {
            var dict = new Dictionary<bool, string>();
            dict.Add(true, WriteAsText.DefaultTrueValue);
            dict.Add(false, WriteAsText.DefaultFalseValue);
            _boolDict = dict;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Creates a <see cref="TypeConverter.StandardValuesCollection"/> from the dictionary keys.
        /// </summary>
        /// <returns>A <see cref="TypeConverter.StandardValuesCollection"/> holding the boolean values.</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(
              _boolDict.Select(kvp => kvp.Key).ToArray());
        }

        /// <summary>
        /// Overrides <see cref="TypeConverter.CanConvertTo(ITypeDescriptorContext, Type)"/>.
        /// </summary>
        /// <param name="destType">destination <see cref="Type"/> </param>
        /// <returns>`true` if destination Type is string, otherwise the base result.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if (destType == typeof(string))
                return true;
            return base.CanConvertTo(context, destType);
        }

        /// <summary>
        /// If the destination is of <see langword="string"/> type it returns the text from the dictionary.
        /// </summary>
        /// <param name="value">The boolean value to convert.</param>
        /// <param name="destType">A destination <see cref="Type"/> expected to be string.</param>
        /// <returns>The text from the dictionary.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value != null)
            {
                var boolValue = (bool)value;
                if (!_boolDict.ContainsKey(boolValue))
                { return boolValue.ToString(); }
                return _boolDict[boolValue];
            }
            return base.ConvertTo(context, culture, value, destType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var valueKey = value as string;
            if (valueKey != null)
            {
                try
                {
                    var item = _boolDict.First(kvp => string.Equals(kvp.Value, valueKey));
                    return item.Key;
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format(aoqp.fdgw(), valueKey, StringResourceDecoder.Decrypt("", 60938)), ex);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
    #endregion
    #region cultureinfo
    internal sealed class CultureTextConverter : CultureInfoConverter
    {
        readonly Dictionary<CultureInfo, string> _cultureDict;

        public CultureTextConverter()
        {
            var dict = new Dictionary<CultureInfo, string>();
            dict.Add(CultureInfo.GetCultureInfo(StringResourceDecoder.Decrypt("", 59776)), aoqv.fdhi());
            dict.Add(CultureInfo.GetCultureInfo(StringResourceDecoder.Decrypt("", 62908)), aoqx.fdhm());
            _cultureDict = dict;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(
              (from kvp in _cultureDict select kvp.Key).ToArray());
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destType)
        {
            if (destType == typeof(string))
                return true;
            return base.CanConvertTo(context, destType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
        {
            if (destType == typeof(string) && value != null)
            {
                var cInfo = value as CultureInfo;
                if (cInfo == null)
                    return value.ToString();

                if (cInfo.Equals(CultureInfo.InvariantCulture))
                    cInfo = CultureInfo.GetCultureInfo(culture.Name);

                if (_cultureDict.ContainsKey(cInfo))
                    return _cultureDict[cInfo];

                return cInfo.ToString();
            }

            return base.ConvertTo(context, culture, value, destType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var valueKey = value as string;
            if (valueKey != null)
            {
                try
                {
                    var item = _cultureDict.First(kvp => string.Equals(kvp.Value, valueKey));
                    var cInfo = item.Key;
                    if (cInfo.Equals(CultureInfo.InvariantCulture))
                        cInfo = CultureInfo.GetCultureInfo(culture.Name);

                    return cInfo;
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format(aoqp.fdgw(), valueKey, StringResourceDecoder.Decrypt("", 60501)), ex);
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
    #endregion
    #region double

    /// <summary>
    /// Represents a type converter for Double properties. 
    /// </summary>
    /// <remarks>
    ///  This converter first attempts to parse the string using the user-culture's NumberFormatInfo,
    ///  then with a comma and then with a dot as decimal separator.
    ///  Otherwise it calls the original <see cref="DoubleConverter.ConvertFrom(ITypeDescriptorContext, CultureInfo, object)"/>.
    /// </remarks>
    internal sealed class InvariantDoubleConverter : DoubleConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            double getFloat;
            string valueStr = value as string;
            if (valueStr != null)
            {
                NumberFormatInfo provider = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
                // User culture formats have the highest precedence (#447)
                if (double.TryParse(valueStr, NumberStyles.Any, provider, out getFloat))
                    return getFloat;

                // then comma then dot  (#447)
                provider.NumberDecimalSeparator = StringResourceDecoder.Decrypt("", 57558);
                if (double.TryParse(valueStr, NumberStyles.Any, provider, out getFloat))
                    return getFloat;

                provider.NumberDecimalSeparator = StringResourceDecoder.Decrypt("", 62753);
                if (double.TryParse(valueStr, NumberStyles.Any, provider, out getFloat))
                    return getFloat;
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
    #endregion
}
