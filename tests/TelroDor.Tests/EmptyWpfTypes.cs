using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Loader;

namespace TelroDor.Tests
{
    // The hosted parts' classes name WPF types (001's configuration returns ImageSource, FrameworkElement and Window; a tool Item's
    // view model holds a Visibility). WPF isn't on this machine: once registered, those names resolve to empty types for the
    // whole test run, and nothing of WPF is run.
    internal static class EmptyWpfTypes
    {
        private static bool _registered;

        public static void Register()
        {
            lock (typeof(EmptyWpfTypes))
            {
                if (_registered)
                    return;
                _registered = true;
            }
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                string[] types = name.Name switch
                {
                    "PresentationCore" => new[] { "System.Windows.Media.ImageSource" },
                    "PresentationFramework" => new[] { "System.Windows.FrameworkElement", "System.Windows.Window" },
                    _ => null
                };
                if (types == null)
                    return null;
                var builder = new PersistedAssemblyBuilder(new AssemblyName(name.Name) { Version = name.Version }, typeof(object).Assembly);
                var module = builder.DefineDynamicModule(name.Name);
                foreach (var type in types)
                    module.DefineType(type, TypeAttributes.Public | TypeAttributes.Abstract).CreateType();
                if (name.Name == "PresentationCore")
                    module.DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(int)).CreateType();
                var stream = new MemoryStream();
                builder.Save(stream);
                stream.Position = 0;
                return context.LoadFromStream(stream);
            };
        }
    }
}
