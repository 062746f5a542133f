using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ViewModels
{
    public sealed class ViewModelMessages
    {
        public event EventHandler<PropertyChangedEventArgs> Changed;

        /// <summary>
        /// Does the messages dictionary contain any messages for a property?
        /// </summary>
        public bool HasMessages(string propertyName)
        {
            if (propertyName is null)
                throw new ArgumentNullException(nameof(propertyName));
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentException(nameof(propertyName));

            return GetMessages(propertyName).Any();
        }

        /// <summary>
        /// Does the messages dictionary contain any messages for an overall view model?
        /// </summary>
        public bool HasMessages() => GetMessages().Any();

        /// <summary>
        /// Does the messages dictionary contain any errors for a property?
        /// </summary>
        public bool HasErrors(string propertyName)
        {
            if (propertyName is null)
                throw new ArgumentNullException(nameof(propertyName));
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentException(nameof(propertyName));

            return GetErrors(propertyName).Any();
        }

        /// <summary>
        /// Does the messages dictionary contain any errors for an overall view model?
        /// </summary>
        public bool HasErrors() => GetErrors().Any();

        /// <summary>
        /// Does the messages dictionary contain any warnings for a property?
        /// </summary>
        public bool HasWarnings(string propertyName)
        {
            if (propertyName is null)
                throw new ArgumentNullException(nameof(propertyName));
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentException(nameof(propertyName));

            return GetWarnings(propertyName).Any();
        }

        /// <summary>
        /// Does the messages dictionary contain any warnings for an overall view model?
        /// </summary>
        public bool HasWarnings() => GetWarnings().Any();

        /// <summary>
        /// Does the messages dictionary contain any info for a property?
        /// </summary>
        public bool HasInfo(string propertyName)
        {
            if (propertyName is null)
                throw new ArgumentNullException(nameof(propertyName));
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentException(nameof(propertyName));

            return GetInfo(propertyName).Any();
        }

        /// <summary>
        /// Does the messages dictionary contain any info for an overall view model?
        /// </summary>
        public bool HasInfo() => GetInfo().Any();

        /// <summary>
        /// Gets the messages of any severity that correspond to a property
        /// </summary>
        public IEnumerable<ViewModelMessage> GetMessages(string propertyName)
        {
            if (propertyName is null)
                throw new ArgumentNullException(nameof(propertyName));
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentException(nameof(propertyName));

            return messages.TryGetValue(propertyName, out var result)
                ? result
                : Enumerable.Empty<ViewModelMessage>();
        }

        /// <summary>
        /// Gets the messages of any severity that correspond to an overall view model
        /// </summary>
        public IEnumerable<ViewModelMessage> GetMessages() => messages.SelectMany(e => e.Value);

        /// <summary>
        /// Gets the errors that correspond to a property
        /// </summary>
        public IEnumerable<ViewModelMessage> GetErrors(string propertyName) => GetMessages(propertyName, ViewModelMessageSeverity.Error);

        /// <summary>
        /// Gets the errors that correspond to an overall view model
        /// </summary>
        public IEnumerable<ViewModelMessage> GetErrors() => GetMessages(ViewModelMessageSeverity.Error);

        /// <summary>
        /// Gets the warnings that correspond to a property
        /// </summary>
        public IEnumerable<ViewModelMessage> GetWarnings(string propertyName) => GetMessages(propertyName, ViewModelMessageSeverity.Warning);

        /// <summary>
        /// Gets the warnings that correspond to an overall view model
        /// </summary>
        public IEnumerable<ViewModelMessage> GetWarnings() => GetMessages(ViewModelMessageSeverity.Warning);

        /// <summary>
        /// Gets the info messages that correspond to a property
        /// </summary>
        public IEnumerable<ViewModelMessage> GetInfo(string propertyName) => GetMessages(propertyName, ViewModelMessageSeverity.Info);

        /// <summary>
        /// Gets the info messages that correspond to an overall view model
        /// </summary>
        public IEnumerable<ViewModelMessage> GetInfo() => GetMessages(ViewModelMessageSeverity.Info);

        /// <summary>
        /// Sets the error messages that correspond to a property
        /// </summary>
        public void SetErrors(string propertyName, IEnumerable<string> messages) => SetMessages(propertyName, messages, ViewModelMessageSeverity.Error);

        /// <summary>
        /// Sets the error messages that correspond to a property
        /// </summary>
        public void SetErrors(string propertyName, params string[] messages) => SetMessages(propertyName, messages, ViewModelMessageSeverity.Error);

        /// <summary>
        /// Sets the warning messages that correspond to a property
        /// </summary>
        public void SetWarnings(string propertyName, IEnumerable<string> messages) => SetMessages(propertyName, messages, ViewModelMessageSeverity.Warning);

        /// <summary>
        /// Sets the warning messages that correspond to a property
        /// </summary>
        public void SetWarnings(string propertyName, params string[] messages) => SetMessages(propertyName, messages, ViewModelMessageSeverity.Warning);

        /// <summary>
        /// Sets the info messages that correspond to a property
        /// </summary>
        public void SetInfo(string propertyName, IEnumerable<string> messages) => SetMessages(propertyName, messages, ViewModelMessageSeverity.Info);

        /// <summary>
        /// Sets the info messages that correspond to a property
        /// </summary>
        public void SetInfo(string propertyName, params string[] messages) => SetMessages(propertyName, messages, ViewModelMessageSeverity.Info);

        /// <summary>
        /// Clears the error messages that correspond to a property
        /// </summary>
        public void ClearErrors(string propertyName) => SetMessages(propertyName, null, ViewModelMessageSeverity.Error);

        /// <summary>
        /// Clears the warning messages that correspond to a property
        /// </summary>
        public void ClearWarnings(string propertyName) => SetMessages(propertyName, null, ViewModelMessageSeverity.Warning);

        /// <summary>
        /// Clears the info messages that correspond to a property
        /// </summary>
        public void ClearInfo(string propertyName) => SetMessages(propertyName, null, ViewModelMessageSeverity.Info);

        /// <summary>
        /// Sets the error and warning messages that correspond to a property
        /// </summary>
        public void SetMessages(string propertyName, IMessageLog validationResult)
        {
            SetMessages(propertyName, validationResult?.Errors, ViewModelMessageSeverity.Error);
            SetMessages(propertyName, validationResult?.Warnings, ViewModelMessageSeverity.Warning);
        }

        private IEnumerable<ViewModelMessage> GetMessages(string propertyName, ViewModelMessageSeverity severity)
        {
            if (propertyName is null)
                throw new ArgumentNullException(nameof(propertyName));
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentException(nameof(propertyName));

            return messages.TryGetValue(propertyName, out var result)
                ? result.Where(mm => mm.Severity == severity)
                : Enumerable.Empty<ViewModelMessage>();
        }

        private IEnumerable<ViewModelMessage> GetMessages(ViewModelMessageSeverity severity) =>
            messages.SelectMany(e => e.Value).Where(mm => mm.Severity == severity);

        private void SetMessages(string propertyName, IEnumerable<string> messages, ViewModelMessageSeverity severity)
        {
            if (propertyName is null)
                throw new ArgumentNullException(nameof(propertyName));
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentException(nameof(propertyName));

            var changed = false;
            if (!this.messages.TryGetValue(propertyName, out var oldMessages))
                oldMessages = new List<ViewModelMessage>();
            var newMessages = oldMessages.Where(mm => mm.Severity != severity).ToList();
            changed = newMessages.Count != oldMessages.Count;
            foreach (var message in (messages ?? Enumerable.Empty<string>()).Where(m => !string.IsNullOrWhiteSpace(m)))
            {
                newMessages.Add(new ViewModelMessage(message, severity));
                changed = true;
            }
            if (newMessages.Any())
                this.messages[propertyName] = newMessages;
            else
                this.messages.Remove(propertyName);
            if (changed)
            {
                var handler = Changed;
                if (handler is null)
                    return;

                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private readonly Dictionary<string, ICollection<ViewModelMessage>> messages = new Dictionary<string, ICollection<ViewModelMessage>>();
    }
}
