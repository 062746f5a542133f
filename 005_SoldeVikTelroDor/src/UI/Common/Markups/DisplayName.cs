/*
 * XAML markup extension that resolves a caption for the public property named PropertyName on
 * Type. ReflectionNameHelper.GetDisplayName is asked first. Only when that gives null or empty
 * does GetName read a LocalizedDisplayNameAttribute or a DisplayNameAttribute from the property,
 * returning an empty string when none supplies text.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Markup;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Common.Markups
{
  [MarkupExtensionReturnType(typeof (string))]
  public class DisplayName : MarkupExtension
  {
    public DisplayName()
    {
    }

    public DisplayName(string propertyName)
    {
      PropertyName = propertyName;
    }

    public Type Type { get; set; }

    public string PropertyName { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      var propertyInfo = Type.GetProperty(PropertyName);
      var name = ReflectionNameHelper.GetDisplayName(propertyInfo);
      if (!string.IsNullOrEmpty(name))
        return name;

      return GetName(propertyInfo);
    }

    internal static string GetName(MemberInfo memberInfo)
    {
      // When both attributes are present, the localized one wins.
      var attr = (
                   memberInfo.GetCustomAttribute(typeof(LocalizedDisplayNameAttribute), false) ??
                   memberInfo.GetCustomAttribute(typeof(DisplayNameAttribute), false)
                 ) as DisplayNameAttribute;
      if (attr == null || string.IsNullOrEmpty(attr.DisplayName))
        return string.Empty;

      return attr.DisplayName;
    }
  }
}
