using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.Loader;

namespace TelroDor.Tests
{
    // The hosted parts' classes name WPF types (001's configuration returns ImageSource, FrameworkElement and Window; a tool Item's
    // view model holds a Visibility; the total catalog's panel an ICollectionView; Identify Pro's location tool a screen Point). WPF
    // isn't on this machine: once registered, those names resolve to empty types for the whole test run, and nothing of WPF is run.
    // A list's default view (CollectionViewSource.GetDefaultView, as the map content list sets its filter) is an empty view whose
    // filter is dropped.
    internal static class EmptyWpfTypes
    {
        private static bool _registered;
        private static Assembly _windowsBase;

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
                if (name.Name == "WindowsBase" && _windowsBase != null)
                    return _windowsBase; // one WindowsBase, that the empty PresentationFramework's view names too
                string[] types = name.Name switch
                {
                    "PresentationCore" => new[] { "System.Windows.Media.ImageSource" },
                    "PresentationFramework" => new[] { "System.Windows.FrameworkElement", "System.Windows.Window" },
                    "WindowsBase" => new string[0],
                    _ => null
                };
                if (types == null)
                    return null;
                var builder = new PersistedAssemblyBuilder(new AssemblyName(name.Name) { Version = name.Version }, typeof(object).Assembly);
                var module = builder.DefineDynamicModule(name.Name);
                foreach (var type in types)
                    module.DefineType(type, TypeAttributes.Public | TypeAttributes.Abstract).CreateType();
                if (name.Name == "PresentationCore")
                {
                    module.DefineEnum("System.Windows.Visibility", TypeAttributes.Public, typeof(int)).CreateType();
                    DefineThrowingType(module, "System.Windows.Media.Imaging.BitmapImage", ("BeginInit", null), ("EndInit", null), ("set_UriSource", typeof(System.Uri)));
                }
                if (name.Name == "PresentationFramework")
                {
                    var view = context.LoadFromAssemblyName(new AssemblyName("WindowsBase") { Version = name.Version }).GetType("System.ComponentModel.ICollectionView");
                    var source = module.DefineType("System.Windows.Data.CollectionViewSource", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
                    var il = source.DefineMethod("GetDefaultView", MethodAttributes.Public | MethodAttributes.Static, view, new[] { typeof(object) }).GetILGenerator();
                    il.Emit(OpCodes.Newobj, view.GetConstructor(System.Type.EmptyTypes));
                    il.Emit(OpCodes.Ret);
                    source.CreateType();
                }
                if (name.Name == "WindowsBase")
                {
                    DefineThrowingType(module, "System.Windows.Freezable", ("Freeze", null));
                    module.DefineType("System.Windows.Point", TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.SequentialLayout, typeof(System.ValueType)).CreateType();
                    var view = module.DefineType("System.ComponentModel.ICollectionView", TypeAttributes.Public);
                    view.DefineDefaultConstructor(MethodAttributes.Public);
                    view.DefineMethod("set_Filter", MethodAttributes.Public | MethodAttributes.Virtual, typeof(void), new[] { typeof(System.Predicate<object>) })
                        .GetILGenerator().Emit(OpCodes.Ret);
                    view.CreateType();
                }
                var stream = new MemoryStream();
                builder.Save(stream);
                stream.Position = 0;
                // The runtime holds a WindowsBase of its own (an older facade): the empty one is loaded beside it, in a context of its own.
                var assembly = (name.Name == "WindowsBase" ? new AssemblyLoadContext(name.Name) : context).LoadFromStream(stream);
                if (name.Name == "WindowsBase")
                    _windowsBase = assembly;
                return assembly;
            };
        }

        // A type whose constructor and methods throw (code that loads an image in a try block: the total catalog's ".." item).
        private static void DefineThrowingType(ModuleBuilder module, string name, params (string Name, System.Type Argument)[] methods)
        {
            var type = module.DefineType(name, TypeAttributes.Public);
            Throw(type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, System.Type.EmptyTypes).GetILGenerator());
            foreach (var (method, argument) in methods)
                Throw(type.DefineMethod(method, MethodAttributes.Public, typeof(void), argument == null ? System.Type.EmptyTypes : new[] { argument }).GetILGenerator());
            type.CreateType();
        }

        private static void Throw(ILGenerator il)
        {
            il.Emit(OpCodes.Newobj, typeof(System.NotSupportedException).GetConstructor(System.Type.EmptyTypes));
            il.Emit(OpCodes.Throw);
        }
    }
}
