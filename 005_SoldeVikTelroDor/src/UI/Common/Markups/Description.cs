/*
 * XAML markup extension that finds the public property named PropertyName on Type and returns its
 * description text. A LocalizedDescriptionAttribute is preferred over a plain
 * DescriptionAttribute, and an empty string comes back when neither is found or its text is empty.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Markup;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.Common.Markups
{
  [MarkupExtensionReturnType(typeof (string))]
  public class Description : MarkupExtension
  {
    public Description()
    {
    }

    public Description(string propertyName)
    {
      PropertyName = propertyName;
    }

    public Type Type { get; set; }

    public string PropertyName { get; set; }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      // Type and PropertyName must both be set before ProvideValue runs.
      var propertyInfo = Type.GetProperty(PropertyName);
      return GetDescription(propertyInfo);
    }

    internal static string GetDescription(MemberInfo memberInfo)
    {
      // Whichever attribute is found is read through the DescriptionAttribute cast, so a found
      // attribute of another type also yields an empty string.
      var attr = (
                   memberInfo.GetCustomAttribute(typeof(LocalizedDescriptionAttribute), false) ??
                   memberInfo.GetCustomAttribute(typeof(DescriptionAttribute), false)
                 ) as DescriptionAttribute;
      if (attr == null || string.IsNullOrEmpty(attr.Description))
        return string.Empty;

      return attr.Description;
    }
  }
}
