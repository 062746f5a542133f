/*
 * Base view models that each expose one property of a table field descriptor for editing. The
 * non-generic class looks up the caption, display name and description from resources using a key
 * built from the property type. It also holds the editable and expanded flags, derives a numeric
 * Minimum and Maximum from the field's type, and routes validation messages through Messages under
 * fixed keys. The generic subclass wraps a getter and setter pair that derived constructors
 * assign. Assigning Value writes through the setter only when the value differs, and clears
 * messages first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SoldeVik.TelroDor.Objects.Data;
using SoldeVik.TelroDor.Tools.ModifyTable;
using SoldeVik.TelroDor.UI.Common;

namespace SoldeVik.TelroDor.UI.ViewModels.ModifyTable
{
    public abstract class FieldPropertyViewModel : BaseValidationViewModel
    {
        /// <summary>
        /// Resource keys are this prefix, the enum name and a suffix; for Scale the caption key is
        /// "FieldProperty_Scale_Caption".
        /// </summary>
        private static readonly string _resPrefix = "FieldProperty_";

        protected FieldDescriptorEx _field;
        private bool _isEditable;
        private bool _isExpanded;

        protected FieldPropertyViewModel(FieldPropertyType propertyType, FieldDescriptorEx field)
        {
            // Undefined values, such as an integer cast to the enum, are rejected before any state
            // is set, because the enum name forms the resource keys.
            if (!Enum.IsDefined(typeof(FieldPropertyType), propertyType))
                throw new System.ComponentModel.InvalidEnumArgumentException(nameof(propertyType), (int)propertyType, typeof(FieldPropertyType));

            _isEditable = true;
            PropertyType = propertyType;

            var res = ModifyTableResources.ResourceManager;
            var propType = propertyType.ToString();
            var culture = CultureInfo.CurrentUICulture;
            Caption = res.GetString($"{_resPrefix}{propType}_Caption", culture);
            _field = field;

            string nameKey = $"{_resPrefix}{propType}_DisplayName";
            string displayName = res.GetString(nameKey, culture);
            // ResourceManager.GetString returns null for a missing key, so the display name falls
            // back to the caption; Caption and Description themselves may stay null.
            DisplayName = displayName ?? Caption;

            Description = res.GetString($"{_resPrefix}{propType}_Description", culture);

            (Minimum, Maximum) = GetRange(_field);
        }

        #region Properties

        /// <summary>
        /// Reads the descriptor live, so it reflects type changes made through another property
        /// view model.
        /// </summary>
        public FieldType FieldType => _field.Type;

        public FieldPropertyType PropertyType { get; }

        public string Caption { get; }

        public string DisplayName { get; }

        public string Description { get; }

        public bool IsEditable
        {
            get => _isEditable;
            set => SetProperty(ref _isEditable, value);
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set => SetProperty(ref _isExpanded, value);
        }

        /// <summary>The value shown while none is typed in (the conventional name of an ObjectID, Shape or GlobalID field).</summary>
        public string Suggestion { get; set; }

        public object Minimum { get; set; }
        public object Maximum { get; set; }

        /// <summary>
        /// Bounds are boxed doubles whatever the field's integer width, for example SmallInteger
        /// gives -32768.0 and 32767.0; non-numeric types get null for both, meaning no range.
        /// </summary>
        private static (object min, object max) GetRange(FieldDescriptorEx field)
        {
            var type = field.Type;
            switch (type)
            {
                case FieldType.SmallInteger: return ((double)short.MinValue, (double)short.MaxValue);
                case FieldType.Integer: return ((double)int.MinValue, (double)int.MaxValue);
                case FieldType.Single: return ((double)float.MinValue, (double)float.MaxValue);
                case FieldType.Double: return (double.MinValue, double.MaxValue);
                case FieldType.BigInteger: return ((double)long.MinValue, (double)long.MaxValue);
                default: return (null, null);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Recomputes the range from the descriptor's current Type, since the values set in the
        /// constructor go stale once the type changes, and then signals that Value changed.
        /// </summary>
        internal void Refresh()
        {
            (Minimum, Maximum) = GetRange(_field);

            OnPropertyChanged("Value", "Value");
        }

        #endregion

        #region Messaging

        /// <summary>
        /// Errors are stored under the "Value" key and warnings under "Warning"; ClearMessages
        /// empties both.
        /// </summary>
        internal IEnumerable<string> GetErrors() => Messages.GetErrors("Value").Select(e => e.Message);

        internal IEnumerable<string> GetWarnings() => Messages.GetWarnings("Warning").Select(e => e.Message);

        internal void SetErrors(params string[] messages) => Messages.SetErrors("Value", messages);

        internal void SetWarnings(params string[] messages) => Messages.SetWarnings("Warning", messages);

        internal void ClearMessages()
        {
            Messages.ClearErrors("Value");
            Messages.ClearWarnings("Warning");
        }

        #endregion
    }

    public abstract class FieldPropertyViewModel<TValue> : FieldPropertyViewModel
    {
        /// <summary>
        /// Derived constructors must assign both delegates, because Value calls them without a null
        /// check.
        /// </summary>
        protected Func<TValue> getValue;
        protected Action<TValue> setValue;

        protected FieldPropertyViewModel(FieldDescriptorEx field, FieldPropertyType propertyType) : base(propertyType, field)
        { }

        public virtual TValue Value
        {
            get => getValue();
            set
            {
                // An equal value returns early, so its messages are kept and no change
                // notification is raised.
                if (EqualityComparer<TValue>.Default.Equals(getValue(), value)) return;

                ClearMessages();
                setValue(value);

                OnPropertyChanged(nameof(Value));
            }
        }
    }
}
