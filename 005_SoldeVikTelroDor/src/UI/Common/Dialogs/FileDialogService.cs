/*
 * Keeps a static registry that links a context object, set through the attached Register property,
 * to the element it was set on, so a context can be used to look up that element. Registrations
 * are removed when the property changes or when the window that owns them is cleaned up.
 * FileDialogSettings is a plain holder for file dialog options and file names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace SoldeVik.TelroDor.UI.Common.Dialogs
{
    public static class DialogParticipation
    {
        #region Private Fields

        private static readonly IDictionary<object, DependencyObject> _registerMapping = new Dictionary<object, DependencyObject>();

        #endregion

        private static void OnRegisterPropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs args)
        {
            // Changing the value moves the registration: the old context is dropped and the new
            // one points to this element, replacing any element it was linked to before.
            if (args.OldValue != null) _registerMapping.Remove(args.OldValue);

            if (args.NewValue != null) _registerMapping[args.NewValue] = element;
        }

        public static void SetRegister(DependencyObject element, object context) => element.SetValue(RegisterProperty, context);

        public static object GetRegister(DependencyObject element) => element.GetValue(RegisterProperty);

        public static readonly DependencyProperty RegisterProperty = DependencyProperty.RegisterAttached(
            "Register",
            typeof(object),
            typeof(DialogParticipation),
            new PropertyMetadata(null, OnRegisterPropertyChanged));

        /// <summary>
        /// Indicates whether the specified context is registered.
        /// </summary>
        internal static bool IsRegistered(object context)
        {
            if (context == null) throw new ArgumentException("Context to find is null");

            return _registerMapping.ContainsKey(context);
        }

        /// <summary>
        /// Returns the object specified context is registered to.
        /// </summary>
        internal static DependencyObject GetRegisteredElement(object context)
        {
            if (context == null) throw new ArgumentException("Context to find is null");

            // The indexer throws KeyNotFoundException for an unregistered context; IsRegistered
            // can be checked first to avoid this.
            return _registerMapping[context];
        }

        /// <summary>
        /// Removes the registrations of all contexts whose owner window is the specified element.
        /// </summary>
        /// <param name="element"></param>
        internal static void RemoveElementRegistrations(DependencyObject element)
        {
            if (_registerMapping.Count > 0)
            {
                // The keys are copied first because removing entries while enumerating the
                // dictionary's own key collection would throw.
                var contexts = _registerMapping.Keys.ToArray();
                for (var i = 0; i < contexts.Length; i++)
                {
                    var context = contexts[i];
                    var registeredElement = _registerMapping[context];
                    // The window lookup goes through the Extensions.Invoke helper; a context is
                    // removed when its element's window is the given element.
                    if (SoldeVik.TelroDor.MahApps.Metro.Controls.Extensions.Invoke(registeredElement, () => Window.GetWindow(registeredElement)) == element)
                        _registerMapping.Remove(context);
                }
            }

            // Clearing the element's own Register value fires the change callback, which also
            // removes the context registered on the element itself.
            SetRegister(element, null);
        }
    }


    #region File dialog

    public class FileDialogSettings
    {
        public bool Multiselect { get; set; } = false;

        public string InitialDirectory { get; set; }
        public string Filter { get; set; }

        public bool IsFolderPicker { get; set; } = false;

        public string FileName { get; set; }
        public string[] FileNames { get; set; }
    }

    #endregion
}
