using System;
using System.Linq;
using System.Reflection;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ReflectionInvoker
    {
        // Calls the host's public static method of that name, found by reflection in its SDK; null when the host
        // has none (the stand-in holds no style catalogue).
        public static object Invoke(string name, object[] args)
        {
            MethodInfo method = typeof(ArcGIS.Desktop.Mapping.MapView).Assembly.GetTypes()
                .SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
            return method?.Invoke(null, args);
        }
    }
}
