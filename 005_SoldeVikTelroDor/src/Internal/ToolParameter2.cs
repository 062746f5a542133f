/*
 * Base class for tool parameters that holds a text value, its display metadata, its dependencies
 * and its validation rules. The constructor fills the display name, description, tooltip and label
 * from resources, trying a key built from tool name and parameter name before a generic key for
 * the parameter alone. Each assignment to ValueAsText raises PropertyChanged and then
 * ValueChanged, and every parameter that registered this one as a host turns that ValueChanged
 * into its own HostChanged event. Validate awaits ValidateParameter, which runs the registered
 * rules in order, then records HasError and raises Validated. Dispose detaches from the hosts'
 * ValueChanged events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ArcGIS.Desktop.Framework.Utilities;
using SoldeVik.TelroDor;
using SoldeVik.TelroDor.Parameters;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Provides a base implementation of IParameter.
    /// </summary>
    [DebuggerDisplay("{GetType().Name} - ValueAsText = {ValueAsText}")]
    public abstract class ToolParameter2 : IParameter, IParameterEvents, IDisposable, INotifyPropertyChanged, IToolParameter
    {
        /// <summary>
        /// Stored and returned by ExecuteCallback; nothing in this class invokes it.
        /// </summary>
        private Func<Task> _paramDelegate;

        private string _hint;
        private string _name;
        private string _displayName;
        private string _description;
        private string _tooltip;
        private string _label;
        private ParameterDirection _direction;
        private ParameterType _type;

        protected bool isVisible;
        protected bool isEditable;

        /// <summary>
        /// Assigning this public field directly skips every notification that the ValueAsText
        /// setter raises.
        /// </summary>
        public string valueAsText;
        private bool _isValid;
        protected bool disposed;

        public event PropertyChangedEventHandler PropertyChanged;

        public event ParameterChangedHandler ValueChanged;

        public event ParameterChangedHandler HostChanged;

        public event ParameterChangedHandler ParameterDisplayChanged;

        public event ParameterValidatedHandler Validated;

        public Func<Task> ExecuteCallback
        {
            get
            {
                return _paramDelegate;
            }
            set
            {
                _paramDelegate = value;
            }
        }

        public string Hint
        {
            get
            {
                return _hint;
            }
            protected set
            {
                _hint = value;
            }
        }

        /// <summary>
        /// Parameters this one depends on; each entry added through AddHostParameter carries a
        /// subscription to its ValueChanged event.
        /// </summary>
        protected IList<IParameter> hostParameters = new List<IParameter>();
        protected bool enabled = true;
        /// <summary>
        /// Rules run in the order they were added, and the first one that reports errors or
        /// warnings ends the run.
        /// </summary>
        private readonly List<Func<Task<IMessageLog>>> _validationRules = new List<Func<Task<IMessageLog>>>();

        /// <summary>
        /// Hint is set to the tool name, so Category and IToolParameter.ToolName both return that
        /// tool name. Any text property whose resource lookup finds nothing is left null.
        /// </summary>
        protected ToolParameter2(string toolName, string name, ParameterType type = ParameterType.Required, ParameterDirection direction = ParameterDirection.Input)
        {
            Name = name;
            // Label's setter raises PropertyChanged here, but no subscriber can exist yet during
            // construction.
            DisplayName = GetResourceText(toolName, name, StringResourceDecoder.Decrypt("", 62380));
            Description = GetResourceText(toolName, name, StringResourceDecoder.Decrypt("", 61896));
            Tooltip = GetResourceText(toolName, name, StringResourceDecoder.Decrypt("", 58113));
            Label = GetResourceText(toolName, name, StringResourceDecoder.Decrypt("", 60572));
            Kind = type;
            Direction = direction;
            Hint = toolName;
        }

        /// <summary>
        /// For tool T, parameter N, separator S and suffix X the keys are "TSNSX" and then "NSX".
        /// Select is lazy, so the generic key is only looked up when the tool-specific one gives
        /// null or empty text, and the method returns null when both miss.
        /// </summary>
        private static string GetResourceText(string toolName, string name, string suffix)
        {
            string separator = StringResourceDecoder.Decrypt("", 62786);
            string[] keys = new string[2];
            keys[0] = $"{toolName}{separator}{name}{separator}{suffix}";
            keys[1] = string.Concat(name, separator, suffix);
            return keys
                .Select(key => ResourceSource.GetManager().GetString(key, CultureInfo.CurrentUICulture))
                .FirstOrDefault(text => !string.IsNullOrEmpty(text));
        }

        public string Name
        {
            get
            {
                return _name;
            }
            protected set
            {
                _name = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            protected set
            {
                _displayName = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            protected set
            {
                _description = value;
            }
        }

        public string Tooltip
        {
            get
            {
                return _tooltip;
            }
            protected set
            {
                _tooltip = value;
            }
        }

        public string Label
        {
            get
            {
                return _label;
            }
            internal set
            {
                _label = value;

                //raise an event to notify that the binding should have changed
                RaisePropertyChanged(() => Label);
            }
        }
        
        public ParameterDirection Direction
        {
            get
            {
                return _direction;
            }
            protected set
            {
                _direction = value;
            }
        }

        public ParameterType Kind
        {
            get
            {
                return _type;
            }
            protected set
            {
                _type = value;
            }
        }

        public bool IsRequired
        {
            get => Kind == ParameterType.Required;
            // Setting false always stores Optional, replacing whatever Kind held before.
            set => Kind = value ? ParameterType.Required : ParameterType.Optional;
        }

        public bool IsInputOnly => Direction == ParameterDirection.Input;

        public bool IsChanged { get; set; }

        public string Category => Hint;

        public bool Locked { get; set; }

        public bool HasBeenValidated { get; set; }

        /// <summary>
        /// Whether the last <see cref="Validate"/> gave errors.
        /// </summary>
        public bool HasError { get; private set; }

        /// <summary>
        /// Explicit IToolParameter members map onto the public members of this class.
        /// </summary>
        ParameterType IToolParameter.ParamType => Kind;

        bool IToolParameter.Altered { get => IsChanged; set => IsChanged = value; }

        bool IToolParameter.IsEmpty => IsEmpty2;

        void IToolParameter.AddDependency(IToolParameter anotherParameter) => AddHostParameter((IParameter)anotherParameter);

        IEnumerable<IToolParameter> IToolParameter.HostParameters => hostParameters.OfType<IToolParameter>();

        /// <summary>
        /// Only raises PropertyChanged with the given name; no stored value changes.
        /// </summary>
        void IToolParameter.ForcePropertyChanged(string propertyName) => SetValueFromText(propertyName);

        string IToolParameter.ToolName => Hint;

        public virtual string DisplayValue
        {
            get
            {
                return ValueAsText;
            }
        }

        /// <summary>
        /// Null and empty text both count as empty; subclasses can override this for values that
        /// are not plain text.
        /// </summary>
        public virtual bool IsEmpty2
        {
            get
            {
                return string.IsNullOrEmpty(ValueAsText);
            }
        }

        public bool IsVisible
        {
            get
            {
                return isVisible;
            }
            set
            {
                isVisible = value;
                OnPropertyChanged(PropertyNames2.Parameter.Name);
            }
        }

        /// <summary>
        /// Enabled and IsEditable notify only when the value actually changes, whereas IsVisible
        /// notifies on every assignment.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return enabled;
            }

            set
            {
                if (enabled == value)
                {
                    return;
                }

                enabled = value;

                OnPropertyChanged(PropertyNames2.Parameter.Enabled);
            }
        }

        public bool IsEditable
        {
            get
            {
                return isEditable;
            }

            set
            {
                if (isEditable == value)
                {
                    return;
                }

                isEditable = value;

                OnPropertyChanged(PropertyNames2.Parameter.IsEditable);
            }
        }

        /// <summary>
        /// Each assignment, even of the same text, forces the parameter visible and read-only,
        /// raises PropertyChanged for ValueAsText and DisplayValue, and then raises ValueChanged.
        /// ValueChanged reaches every dependent parameter through its OnHostParameterChanged.
        /// </summary>
        public string ValueAsText {
            get {
                return valueAsText;
            }
            set {
                valueAsText = value;
                IsVisible = true;
                IsEditable = false;
                OnPropertyChanged(PropertyNames2.Parameter.ValueAsText);
                OnPropertyChanged(PropertyNames2.Parameter.DisplayValue);
                RaiseValueChanged();
            }
        }

        public IEnumerable<IParameter> HostParameters
        {
            get
            {
                return hostParameters;
            }
        }


        /// <summary>
        /// There is no duplicate check. Adding the same host twice subscribes twice, so HostChanged
        /// fires twice for each change, and Dispose also unsubscribes once per list entry.
        /// </summary>
        public void AddHostParameter(IParameter param)
        {
            hostParameters.Add(param);
            param.ValueChanged += OnHostParameterChanged;
        }

        /// <summary>
        /// The task returned by the handler is discarded, so its asynchronous part is not awaited
        /// and its later failures are not observed here.
        /// </summary>
        public void AddUpdateHandler(Func<Task> handler)
        {
            HostChanged += _ => handler();
        }
        /// <summary>
        /// Exceptions thrown by HostChanged subscribers are caught and dropped, so they never reach
        /// the host's ValueAsText setter. Subscribers after the one that threw are not called for
        /// that change.
        /// </summary>
        private void OnHostParameterChanged(IParameter parm)
        {
            try
            {
                if (HostChanged == null)
                {
                    return;
                }
                HostChanged(parm);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Despite its name, this only raises PropertyChanged for the given name.
        /// </summary>
        public void SetValueFromText(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        public void RaiseValueChanged()
        {
            ValueChanged?.Invoke(this);
        }

        protected void RaisePropertyChanged(System.Linq.Expressions.Expression<Func<object>> propertyExpression)
        {
            var name = ReflectionNameHelper.GetName(propertyExpression);
            OnPropertyChanged(name);
        }

        protected void RaisePropertyChanged(string propertyName) => OnPropertyChanged(propertyName);

        protected void NotifyPropChanged(params string[] propertyNames)
        {
            foreach (var propertyName in propertyNames)
                OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Copying the delegate into a local keeps the null check and the call on the same
        /// instance, even if a subscriber detaches in between. CallerMemberName supplies the
        /// calling member's name when no argument is given.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChangedEventHandler local = PropertyChanged;
            if (local == null)
                return;

            local(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The base version stores the text as is and completes synchronously; subclasses can
        /// override it to parse or check the text first.
        /// </summary>
        public virtual Task SetAsText(string displayValue)
        {
            ValueAsText = displayValue;
            return Task.CompletedTask;
        }

        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
            }
        }

        /// <summary>
        /// Exposed to subclasses so they can inspect or change the rule list directly.
        /// </summary>
        protected List<Func<Task<IMessageLog>>> ValidationRules { get { return _validationRules; } }

        public void AddValidationRule(Func<Task<IMessageLog>> validationRule)
        {
            ValidationRules.Add(validationRule);
        }

        /// <summary>
        /// ToArray takes a snapshot, so rules added while a rule is being awaited do not disturb
        /// this run. A rule that returns null counts as passing. If no rule reports errors or
        /// warnings, the log comes from ValidationHelpers.CreateForTarget for this parameter.
        /// </summary>
        public async Task<IMessageLog> ValidateParameter() {
            IsValid = true;
            try {
                foreach (Func<Task<IMessageLog>> func in ValidationRules.ToArray()) {
                    IMessageLog errorObject = await func();
                    if (errorObject != null && (errorObject.HasErrors || errorObject.HasWarnings)) {
                        return errorObject;
                    }
                }
                return ValidationHelpers.CreateForTarget(this);
            } finally {
                IsValid = false;
                // Runs in finally, so HasBeenValidated becomes true even when a rule throws.
                HasBeenValidated = true;
            }
        }

        public async Task Validate()
        {
            try
            {
                IMessageLog errorObject = await ValidateParameter();
                // Warnings alone leave HasError false; only a log with errors sets it.
                HasError = errorObject != null && errorObject.HasErrors;
                if (Validated != null)
                {
                    // Subscribers receive the same log that ValidateParameter returned, which may
                    // hold warnings only.
                    Validated(this, errorObject);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Performs the release of any local objects.
        /// </summary>
        ///
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first.
            if (disposed) return;

            // Host subscriptions are detached only on the disposing path, that is, when Dispose()
            // is called explicitly.
            if (disposing)
            {
                foreach (var p in hostParameters)
                {
                    p.ValueChanged -= OnHostParameterChanged;
                }
            }

            disposed = true;
        }
        public void Dispose()
        {
            // SuppressFinalize covers derived types that declare a finalizer, since this class
            // declares none.
            Dispose(true);
            GC.SuppressFinalize(this);
        }    
    }
}
