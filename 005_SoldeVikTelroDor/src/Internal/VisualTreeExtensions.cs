using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using DependencyObject = System.Windows.DependencyObject;
using FrameworkElement = System.Windows.FrameworkElement;
using Microsoft.CSharp.RuntimeBinder;


using Button = System.Windows.Controls.Button;
using Path = System.IO.Path;

namespace SoldeVik.TelroDor.Internal
{
   internal static class VisualTreeExtensions
   {
      #region Private Members
      
      private static readonly Dictionary<Type, DependencyProperty[]> _dependenciesCache = new Dictionary<Type, DependencyProperty[]>();
      #endregion

      /// <summary>
      /// Clicks the button through its automation peer, if the button is enabled.
      /// </summary>
      /// <param name="button"></param>
      public static void InvokeButton(this Button button)
      {
         if (button.IsEnabled)
         {
            var peer = new ButtonAutomationPeer(button);
            if (peer.GetPattern(PatternInterface.Invoke) is IInvokeProvider invokeProvider)
            {
               invokeProvider.Invoke();
            }
         }
      }
      /// <summary>
      /// Finds a resource with the specified key in the resources of the 
      /// <paramref name="frameworkElement"/> and its parents, and finally in the application's resources.
      /// </summary>
      /// <param name="frameworkElement">The FrameworkElement.</param>
      /// <param name="moniker">The Resource Key.</param>
      /// <returns>The resource, if it exists, otherwise null.</returns>
      public static object FindResourceUpTree(this FrameworkElement frameworkElement, string moniker)
      {
         while (true)
         {
            object resource = frameworkElement.Resources[moniker];
            if (resource != null)
            {
               return resource;
            }

            // Find the closest parent FrameworkElement; 
            // when there is none, use the application's resources.
            if (!(HelperFunctions.GetParentObject(frameworkElement) is FrameworkElement parent))
            {
               return Application.Current.Resources[moniker];
            }

            frameworkElement = parent;
         }
      } 

      public static IEnumerable<object> GetResources(this FrameworkElement frameworkElement, bool includeAppResources = true)
      {
         foreach (object value in frameworkElement.Resources.Values)
         {
            yield return value;
         }

         if (!includeAppResources)
         {
            yield break;
         }

         FrameworkElement parent = frameworkElement.FindAncestor<FrameworkElement>();

         if (parent != null)
         {
            foreach (object value in GetResources(parent))
            {
               yield return value;
            }
         }
         else
         {
            foreach (object value in System.Windows.Application.Current.Resources.Values)
            {
               yield return value;
            }
         }
      }

      public static IEnumerable<TResource> GetResources<TResource>(this FrameworkElement frameworkElement, bool includeAppResources = true)
      {
         return frameworkElement.GetResources(includeAppResources).OfType<TResource>(); 
      }

      /// <summary>
      /// Returns an IEnumerable of <see cref="KeyValuePair{TKey, TValue}"/> from the resource dictionary.
      /// </summary>
      /// <param name="resourceDictionary">The resource dictionary.</param>
      /// <returns></returns>
      public static IEnumerable<KeyValuePair<T0, T1>> ToKeyValuePairs<T0,T1>(this ResourceDictionary resourceDictionary)
      {
         resourceDictionary.ArgumentNotNull(nameof(resourceDictionary));

         return resourceDictionary.Keys.OfType<T0>().Select(key => new KeyValuePair<T0, T1>(key, (T1)resourceDictionary[key]));
      }

      /// <summary>
      /// Searches the children of a control for the first descendent of the given type, optionally with the given name.
      /// </summary>
      /// <param name="target">Root element to search for a match</param>
      /// <param name="elementName">If specified, only returns a control with the given name</param>
      /// <param name="recursive">Falls back to the resource dictionary of the target when nothing is found</param>
      /// <param name="maxWalkDepth">Maximum amount of depth levels to search</param>
      /// <returns>The matching control</returns>
      public static T0 FindFirstDescendant<T0>(this DependencyObject target, string elementName = null, bool recursive = false, int maxWalkDepth = int.MaxValue) where T0 : DependencyObject
      {
         if (target == null) return null;

         FrameworkElement element = target as FrameworkElement;

         // if a key exists, look for the resource first
         if (element != null && !string.IsNullOrEmpty(elementName) && maxWalkDepth > 0)
         {
            if (element.TryFindResource(elementName) is T0 resource)
            {
               return resource;
            }
         }

         for (int i = 0; i < VisualTreeHelper.GetChildrenCount(target); i++)
         {
            DependencyObject child = VisualTreeHelper.GetChild(target, i);
            T0 tt = child as T0;
            if (tt is FrameworkElement childElement)
            {
               if (string.IsNullOrEmpty(elementName) || string.Equals(childElement.Name, elementName))
               {
                  return tt;
               }
            }

            T0 result = maxWalkDepth > 0 ? FindFirstDescendant<T0>(child, elementName, false, --maxWalkDepth) : null;
            if (result != null)
            {
               return result;
            }
         }

         if (!recursive || element == null) return null;

         // See if there is an item in the resource dictionary
         if (!string.IsNullOrEmpty(elementName))
         {
            var items = ToKeyValuePairs<string, T0>(element.Resources).FirstOrDefault(p => string.Equals(p.Key, elementName));
            return items.Value;
         }

         var firstItem = ToKeyValuePairs<object, T0>(element.Resources).FirstOrDefault();
         return firstItem.Value;
      }

      /// <summary>
      /// Searches the children of a control for the first descendent of the given type whose property has the given value.
      /// </summary>
      /// <param name="target">Root element to search for a match</param>
      /// <param name="elementName">If specified, only returns a control with the given name</param>
      /// <param name="property">The property to compare</param>
      /// <param name="value">The expected value of the property</param>
      /// <param name="maxWalkDepth">Maximum amount of depth levels to search</param>
      /// <returns>The matching control</returns>
      public static T0 FindDescendantByProperty<T0>(this DependencyObject target, string elementName, DependencyProperty property, object value, int maxWalkDepth = int.MaxValue) where T0 : DependencyObject
      {
         if (target == null) return null;

         // if a key exists, look for the resource first
         if (target is FrameworkElement element && !string.IsNullOrEmpty(elementName) && maxWalkDepth > 0)
         {
            if (element.TryFindResource(elementName) is T0 resource && Equals(resource.GetValue(property), value))
            {
               return resource;
            }
         }

         for (int i = 0; i < VisualTreeHelper.GetChildrenCount(target); i++)
         {
            DependencyObject child = VisualTreeHelper.GetChild(target, i);
            T0 match = child as T0;
            if (match is FrameworkElement childElement)
            {
               if ((string.IsNullOrEmpty(elementName) || string.Equals(childElement.Name, elementName)) && Equals(childElement.GetValue(property), value))
               {
                  return match;
               }
            }

            T0 result = maxWalkDepth > 0 ? FindFirstDescendant<T0>(child, elementName, false, --maxWalkDepth) : null;
            if (result != null && Equals(result.GetValue(property), value))
            {
               return result;
            }
         }

         return null;
      }

      public static List<TElement> FindChildren<TElement>(this DependencyObject target, string elementName = null, bool recursive = false, int maxWalkDepth = int.MaxValue) where TElement : DependencyObject
      {
         if (target == null) return null;

         var items = new List<TElement>();

         FrameworkElement fe = target as FrameworkElement;

         // If a key exists, look for the named resource
         if (fe != null && !string.IsNullOrEmpty(elementName) && maxWalkDepth > 0)
         {
            if (fe.TryFindResource(elementName) is TElement resource)
               items.Add(resource);
         }

         for (int i = 0; i < VisualTreeHelper.GetChildrenCount(target); i++)
         {
            DependencyObject child = VisualTreeHelper.GetChild(target, i);
            TElement control = child as TElement;
            if (control is FrameworkElement childElement)
            {
               if (string.IsNullOrEmpty(elementName) || string.Equals(childElement.Name, elementName))
                  items.Add(control);
            }

            List<TElement> result = maxWalkDepth > 0 ? child.FindChildren<TElement>(elementName, false, --maxWalkDepth) : null;
            if (result != null)
            {
               items.AddRange(result);
            }
         }

         if (recursive && fe != null)
         {
            // Add the matching item from the resource dictionary
            var element = !string.IsNullOrEmpty(elementName)
               ? ToKeyValuePairs<string, TElement>(fe.Resources).FirstOrDefault((KeyValuePair<string, TElement> kvp) => string.Equals(kvp.Key, elementName)).Value
               : ToKeyValuePairs<object, TElement>(fe.Resources).FirstOrDefault().Value;
            items.Add(element);
         }

         return items.Where(br => br != null).ToList();
      }

      /// <summary>
      /// Searches the children of a control for the first descendent of the given type, optionally with the given name.
      /// Either a name or a type has to be given.
      /// </summary>
      /// <param name="target">Root element to search for a match</param>
      /// <param name="elementName">If specified, only returns a control with the given name</param>
      /// <param name="type">The type of the control</param>
      /// <param name="recursive">Falls back to the resource dictionary of the target when nothing is found</param>
      /// <param name="maxWalkDepth">Maximum amount of depth levels to search</param>
      /// <returns>The matching control</returns>
      public static DependencyObject FindNamedDescendant(this DependencyObject target, string elementName = null, Type type = null, bool recursive = false, int maxWalkDepth = int.MaxValue)
      {
         target.ArgumentNotNull(nameof(target));
         if(string.IsNullOrEmpty(elementName) && type == null)
            throw new ArgumentNullException(nameof(type));

         if (type == null)
            type = typeof(DependencyObject);

         FrameworkElement fe = target as FrameworkElement;

         // If a key exists, look for the named resource
         if (fe != null && !string.IsNullOrEmpty(elementName) && maxWalkDepth > 0)
         {
            if (fe.TryFindResource(elementName) is DependencyObject resource && type.IsInstanceOfType(resource))
               return resource;
         }

         for (int i = 0; i < VisualTreeHelper.GetChildrenCount(target); i++)
         {
            DependencyObject child = VisualTreeHelper.GetChild(target, i);
            if (type.IsInstanceOfType(child) && child is FrameworkElement childElement)
            {
               if (string.IsNullOrEmpty(elementName) || string.Equals(childElement.Name, elementName))
                  return child;
            }

            DependencyObject result = maxWalkDepth > 0 ? FindNamedDescendant(child, elementName, type, false, --maxWalkDepth) : null;
            if (result != null)
            {
               return result;
            }
         }

         if (!recursive || fe == null) return null;

         // See if there is an item in the resource dictionary
         if (!string.IsNullOrEmpty(elementName))
         {
            var items = ToKeyValuePairs<string, DependencyObject>(fe.Resources).FirstOrDefault(p => string.Equals(p.Key, elementName));
            return items.Value;
         }

         var firstItem = ToKeyValuePairs<object, DependencyObject>(fe.Resources).FirstOrDefault();
         return firstItem.Value;
      }

      public static T0 FindDescendantOfType<T0>(this DependencyObject target) where T0 : DependencyObject => FindFirstDescendant<T0>(target, null, false, 0);

      public static DependencyObject FindParentOfType(this DependencyObject target, Type type) => FindNamedDescendant(target, null, type, false, 0);

      /// <summary>
      /// Walks up the tree to the first parent of the given type, optionally with a matching element name.
      /// </summary>
      /// <typeparam name="T0">The Type of object that we are looking for.</typeparam>
      /// <param name="target">The element whose parents should be walked</param>
      /// <param name="elementName">Name of the element to look for</param>
      /// <param name="maxWalkDepth">Maximum amount of levels to walk up</param>
      /// <returns>The matching parent, or null</returns>
      public static T0 FindAncestor<T0>(this DependencyObject target, string elementName = null, int maxWalkDepth = int.MaxValue) where T0 : DependencyObject
      {
         while (target != null)
         {
            DependencyObject parent = HelperFunctions.GetParentObject(target);

            // If the parent is null, and the target control is a FrameworkElement, 
            // try its visual parent
            if (parent == null && target is FrameworkElement)
            {
               parent = VisualTreeHelper.GetParent((FrameworkElement)target);
            }

            if (parent == null)
            {
               break;
            }

            var parentAsT = parent as T0;
            var parentAsFE = parent as FrameworkElement;

            if (parentAsT != null && parentAsFE != null && (string.IsNullOrEmpty(elementName) || parentAsFE.Name.Equals(elementName)))
            {
               return parentAsT;
            }

            if (maxWalkDepth <= 0)
            {
               break;
            }

            target = parent;
            maxWalkDepth--;
         }
         return null;
      }

      /// <summary>
      /// Walks up the tree to the first parent of the given type, optionally with a matching element name.
      /// Reference classes only.
      /// </summary>
      /// <typeparam name="T0">The Type of object that we are looking for.</typeparam>
      /// <param name="target">The element whose parents should be walked</param>
      /// <param name="elementName">Name of the element to look for</param>
      /// <param name="maxWalkDepth">Maximum amount of levels to walk up</param>
      /// <returns>The matching parent, or null</returns>
      public static T0? FindAncestorReference<T0>(this DependencyObject? target, string? elementName = null, int maxWalkDepth = int.MaxValue) where T0 : class
      {
         while (target != null)
         {
            var parent = HelperFunctions.GetParentObject(target);

            // If the parent is null, and the target control is a FrameworkElement, 
            // try its visual parent
            if (parent == null && target is FrameworkElement)
            {
               parent = VisualTreeHelper.GetParent((FrameworkElement)target);
            }

            if (parent == null)
            {
               break;
            }

            var parentAsT = parent as T0;
            var parentAsFE = parent as FrameworkElement;

            if (parentAsT != null && parentAsFE != null && (string.IsNullOrEmpty(elementName) || parentAsFE.Name.Equals(elementName)))
            {
               return parentAsT;
            }

            if (maxWalkDepth <= 0)
            {
               break;
            }

            target = parent;
            maxWalkDepth--;
         }
         return null;
      }

      /// <summary>
      /// Walks up the tree to the first parent of the given type, optionally with a matching element name.
      /// </summary>
      /// <param name="target">The element whose parents should be walked</param>
      /// <param name="elementName">Name of the element to look for</param>
      /// <param name="type">The parent type</param>
      /// <param name="maxWalkDepth">Maximum amount of levels to walk up</param>
      /// <returns>The matching parent, or null</returns>
      public static DependencyObject FindParent(this DependencyObject target, string elementName = null, Type type = null, int maxWalkDepth = int.MaxValue)
      {
         while (target != null)
         {
            DependencyObject parent = target.GetParentObject();

            // If the parent is null, and the target control is a FrameworkElement, 
            // try its visual parent
            if (parent == null && target is FrameworkElement)
            {
               parent = VisualTreeHelper.GetParent((FrameworkElement)target);
            }

            if (parent == null)
            {
               break;
            }

            var parentAsT = parent as FrameworkElement;
            if (type == null)
               type = typeof(DependencyObject);

            if (type.IsInstanceOfType(parent) && parentAsT != null && (string.IsNullOrEmpty(elementName) || parentAsT.Name.Equals(elementName)))
            {
               return parent;
            }

            if (maxWalkDepth <= 0)
            {
               break;
            }

            target = parent;
            maxWalkDepth--;
         }
         return null;
      }

      public static T0 FindAncestorOfType<T0>(this DependencyObject target) where T0 : DependencyObject => FindAncestor<T0>(target, null, 0);

      public static DependencyObject FindParentWithType(this DependencyObject target, Type type = null) => FindParent(target, null, type, 0);

      public static bool HasBinding(this DependencyObject target, DependencyProperty property)
      {
         target.ArgumentNotNull(nameof(target));
         property.ArgumentNotNull(nameof(property));

         var binding = BindingOperations.GetBindingExpressionBase(target, property) as BindingExpression;
         return (binding != null && binding.ParentBinding.Mode != BindingMode.TwoWay);
      }

      public static object ConvertValue(this object value, Type type)
      {
         type.ArgumentNotNull(nameof(type));
         if (value == null)
         {
            return null;
         }

         if (type.IsInstanceOfType(value))
         {
            return value;
         }

         var culture = System.Globalization.CultureInfo.CurrentCulture;
         if (value is string s)
         {
            if (type == typeof(bool))
            {
               return bool.Parse(s);
            }
            else if (type == typeof(bool?))
            {
               return string.IsNullOrEmpty(s) ? (bool?)null : bool.Parse(s);
            }
            else if (type == typeof(int))
            {
               return int.Parse(s, culture);
            }
            else if (type.BaseType == typeof(Enum))
            {
               return Enum.Parse(type, s, true);
            }
            else if (type == typeof(double))
            {
               return double.Parse(s, culture);
            }
            else if (type == typeof(DateTime))
            {
               return DateTime.Parse(s, culture);
            }
            else if (type == typeof(Int16))
            {
               return Int16.Parse(s, culture);
            }
            else if (type == typeof(Byte))
            {
               return Byte.Parse(s, culture);
            }
            else if (type == typeof(UInt32))
            {
               return UInt32.Parse(s, culture);
            }
            else if (type == typeof(UInt16))
            {
               return UInt16.Parse(s, culture);
            }
            else if (type == typeof(TimeSpan))
            {
               return TimeSpan.Parse(s, culture);
            }
            else
            {
               try
               {
                  var method = type.GetMethod("Parse");
                  return method.Invoke(null, [s]);
               }
               catch
               { }
            }
         }

         return Convert.ChangeType(value, type, culture);
      }

      /// <summary>
      /// Render the implicit style key for T (i.e. "CardItemControlStyle").
      /// This assumes the user is using a naming convention like that
      /// </summary>
      /// <typeparam name="T0"></typeparam>
      /// <returns></returns>
      public static string FormatWithTypeName<T0>(string style) where T0 : DependencyObject => $"{style ?? typeof(T0).Name}Style";


      /// <summary>
      /// Implicitly generates the XAML for this control, if it was
      /// constructed like: <CustomControlType> <TChild/> </CustomControlType>
      /// </summary>
      /// <typeparam name="TElement"></typeparam>
      /// <typeparam name="TChild"></typeparam>
      /// <param name="elementKey"></param>
      /// <param name="childKey"></param>
      /// <returns></returns>
      public static TElement? RenderElement<TElement, TChild>(string? elementKey = null, string? childKey = null) where TElement : DependencyObject where TChild : DependencyObject
      {
         var implicitStyle = $"{{StaticResource {FormatWithTypeName<TElement>(elementKey)}}}";
         var implicitStyle2 = $"{{StaticResource {FormatWithTypeName<TChild>(childKey)}}}";

         var xaml = ($"<{typeof(TElement).Name} Style=\"{implicitStyle}\"><{typeof(TChild).Name} Style=\"{implicitStyle2}\" {(string.IsNullOrEmpty(childKey) ? string.Empty : childKey)}/></{typeof(TElement).Name}>");
         return (TElement?)XamlReader.Parse(xaml);
      }

      /// <summary>
      /// Implicitly generates the XAML for this control with the given content.
      /// </summary>
      /// <typeparam name="TElement"></typeparam>
      /// <param name="content"></param>
      /// <param name="elementKey"></param>
      /// <returns></returns>
      public static TElement? RenderElement<TElement>(string content, string? elementKey = null) where TElement : DependencyObject
      {
         var implicitStyle = $"{{StaticResource {FormatWithTypeName<TElement>(elementKey)}}}";

         var xaml = $"<{typeof(TElement).Name} Style=\"{implicitStyle}\" Content=\"{(string.IsNullOrEmpty(content) ? string.Empty : content)}\" />";
         return (TElement?)XamlReader.Parse(xaml);
      }

      public static DependencyProperty[] GetDependencyProperties(this DependencyObject target)
      {
         target.ArgumentNotNull(nameof(target));

         var type = target.GetType();
         if (_dependenciesCache.ContainsKey(type))
         {
            return _dependenciesCache[type];
         }

         var properties = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                      .Select(f => f.GetValue(null))
                      .OfType<DependencyProperty>()
                      .ToArray();

         _dependenciesCache[type] = properties;
         return properties;
      }

      public static int ClearBindings(this DependencyObject target)
      {
         target.ArgumentNotNull(nameof(target));

         int removedCount = 0;
         foreach (var property in target.GetDependencyProperties().Where(p => BindingOperations.GetBindingExpressionBase(target, p) is BindingExpression))
         {
            target.ClearValue(property);
            removedCount++;
         }

         for (int i = 0; i < VisualTreeHelper.GetChildrenCount(target); i++)
         {
            removedCount += VisualTreeHelper.GetChild(target, i).ClearBindings();
         }

         if (target is FrameworkElement element)
         {
            element.DataContext = null;
         }
         return removedCount;
      }

      public static void ResetProperties(this DependencyObject target)
      {
         target.ArgumentNotNull(nameof(target));

         for (int i = 0; i < VisualTreeHelper.GetChildrenCount(target); i++)
         {
            ResetProperties(VisualTreeHelper.GetChild(target, i));
         }

         if (!target.GetType().GetAllProperties().Any(p => p.Name.EqualsIgnoreCase("HorizontalScrollBarVisibility")))
            target.ClearBindings();
      }

      /// <summary>
      /// Creates a copy of the binding.
      /// </summary>
      /// <param name="binding">The binding to copy.</param>
      /// <returns>The copy.</returns>
      public static Binding CloneBinding(this Binding binding)
      {
         binding.ArgumentNotNull(nameof(binding));

         var clone = new Binding
         {
            Converter = binding.Converter,
            ConverterParameter = binding.ConverterParameter,
            ConverterCulture = binding.ConverterCulture,
            Mode = binding.Mode,
            Path = binding.Path,
            StringFormat = binding.StringFormat,
            UpdateSourceTrigger = binding.UpdateSourceTrigger,
            Source = binding.Source,
            FallbackValue = binding.FallbackValue,
            TargetNullValue = binding.TargetNullValue,
            BindingGroupName = binding.BindingGroupName,
            Delay = binding.Delay,
            AsyncState = binding.AsyncState,
            IsAsync = binding.IsAsync,
            NotifyOnSourceUpdated = binding.NotifyOnSourceUpdated,
            NotifyOnTargetUpdated = binding.NotifyOnTargetUpdated,
            NotifyOnValidationError = binding.NotifyOnValidationError,
            ValidatesOnDataErrors = binding.ValidatesOnDataErrors,
            ValidatesOnExceptions = binding.ValidatesOnExceptions,
            ValidatesOnNotifyDataErrors = binding.ValidatesOnNotifyDataErrors,
            UpdateSourceExceptionFilter = binding.UpdateSourceExceptionFilter,
         };

         foreach (ValidationRule rule in binding.ValidationRules)
         {
            clone.ValidationRules.Add(rule);
         }

         if (binding.ElementName != null)
         {
            clone.ElementName = binding.ElementName;
         }
         else if (binding.RelativeSource != null)
         {
            clone.RelativeSource = binding.RelativeSource;
         }

         return clone;
      }

      /// <summary>
      /// Creates a copy of the binding whose relative or named source is replaced by the element it points to.
      /// </summary>
      /// <param name="source">The default source.</param>
      /// <param name="target">The element the binding belongs to.</param>
      /// <param name="binding">The binding to resolve.</param>
      /// <returns>The resolved binding.</returns>
      public static Binding ResolveRelativeBinding(object source, DependencyObject target, Binding binding)
      {
         var resolved = new Binding
         {
            Converter = binding.Converter,
            ConverterParameter = binding.ConverterParameter,
            ConverterCulture = binding.ConverterCulture,
            Mode = binding.Mode == BindingMode.TwoWay ? BindingMode.OneWay : binding.Mode,
            Path = binding.Path,
            StringFormat = binding.StringFormat,
            UpdateSourceTrigger = binding.UpdateSourceTrigger,
         };

         object resolvedSource = source;
         if (binding.RelativeSource != null)
         {
            switch (binding.RelativeSource.Mode)
            {
               case RelativeSourceMode.TemplatedParent:
                  throw new NotSupportedException();
               case RelativeSourceMode.Self:
                  resolvedSource = target;
                  break;
               case RelativeSourceMode.FindAncestor:
                  if (binding.RelativeSource.AncestorType == null)
                     throw new NotSupportedException();
                  resolvedSource = FindParent(target, null, binding.RelativeSource.AncestorType, int.MaxValue);
                  break;
               default:
                  throw new ArgumentOutOfRangeException();
            }
         }
         else if (binding.ElementName != null)
         {
            DependencyObject root = binding.Source as DependencyObject ?? target;
            resolvedSource = FindNamedDescendant(root, binding.ElementName, null, false, int.MaxValue)
                             ?? FindParent(root, binding.ElementName, null, int.MaxValue);
         }
         else if (binding.Source != null)
         {
            resolvedSource = binding.Source;
         }

         resolved.Source = resolvedSource;
         return resolved;
      }

      public static Dictionary<FrameworkElement, DependencyProperty> ElementPropertyMap = new Dictionary<FrameworkElement, DependencyProperty>();
      public static void BindPropertyChanged(this FrameworkElement target, string property, PropertyChangedCallback func)
      {
         var binding = new Binding
         {
            Source = target,
            Path = new PropertyPath(property, Array.Empty<object>()),
         };

         DependencyProperty dependencyProperty = DependencyProperty.RegisterAttached($"_{property}Property", typeof(object), typeof(UserControl), new PropertyMetadata(func));
         ElementPropertyMap[target] = dependencyProperty;
         target.SetBinding(dependencyProperty, binding);

      }

      public static void ClearAttachedProperty(this FrameworkElement target) => target.SetValue(VisualTreeExtensions.ElementPropertyMap[target], System.Windows.DependencyProperty.UnsetValue);
   }
}
