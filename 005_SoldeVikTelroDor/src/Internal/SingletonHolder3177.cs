using System;
using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class SingletonHolder3177
{
    public static DependencyProperty dbjp(string name, Type propertyType, Type ownerType, PropertyMetadata metadata) => DependencyProperty.Register(name, propertyType, ownerType, metadata);
}
