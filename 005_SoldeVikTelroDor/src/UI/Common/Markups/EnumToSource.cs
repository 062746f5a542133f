/*
 * Markup extension that turns an enum type into an items source. The constructor rejects null and
 * non-enum types. ProvideValue wraps each value from GetEnumUIItems in an EnumUIItem of that enum
 * type.
 */
using System;
using System.Linq;
using System.Windows.Markup;

namespace SoldeVik.TelroDor.UI.Common.Markups
{
  public class EnumToSource : MarkupExtension
  {
    private readonly Type _type;

    public EnumToSource(Type type)
    {
      if (type == null)
        throw new ArgumentNullException(nameof(type));

      if (!type.IsEnum)
        throw new ArgumentException($"{type} is not enum class", nameof(type));

      _type = type;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
      var itemType = typeof (EnumUIItem<>).MakeGenericType(_type);
      // Select is lazy, so a new set of items is built each time the result is enumerated.
      return _type.GetEnumUIItems().Cast<Enum>().Select(e => Activator.CreateInstance(itemType, e));
    }
  }
}
