using System;
using System.Windows;

namespace SoldeVik.TelroDor.Internal;

internal static class InstanceHolder4067
{
    public static DependencyProperty csoq(string name, Type propertyType, Type ownerType, PropertyMetadata metadata) => DependencyProperty.RegisterAttached(name, propertyType, ownerType, metadata);
}
