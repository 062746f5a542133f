/*
 * Generates, at run time, a managed object implementing an interface T over a native object whose
 * first pointer-sized field is a vtable of thiscall function pointers. CreateNativeInvoker reads
 * that vtable address and, the first time it sees it, emits three types into one shared dynamic
 * module: a delegate type per interface method, a holder type whose static initializer binds each
 * delegate to a vtable entry, and a proxy deriving from HookHandle whose methods convert
 * arguments, call the delegate with the native pointer, convert the result and release
 * temporaries. The resulting constructor call is compiled into a factory and cached per vtable
 * address, so later objects sharing that vtable skip generation. The private extension methods on
 * ILGenerator supply the per-type marshalling steps used by both passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>
    /// Every member is static; the dynamic assembly, module and cache live for the whole process
    /// and are shared by every generated interface.
    /// </summary>
    public static class NativeDelegateFactory
    {
        private static ModuleBuilder DynamicModule;
        private static AssemblyBuilder DynamicAssembly;
        /// <summary>
        /// Maps a vtable address to a compiled lambda that wraps an object pointer in the proxy
        /// built for that vtable; reads and writes happen only under a lock on this dictionary.
        /// </summary>
        private static IDictionary<IntPtr, Func<IntPtr, object>> FactoryCache;

        /// <summary>
        /// Creates the run-only dynamic assembly and its single module once, before any generation,
        /// so every emitted type lands in the same module.
        /// </summary>
        static NativeDelegateFactory()
        {
            FactoryCache = new Dictionary<IntPtr, Func<IntPtr, object>>();
            ErrorReporter.eew(StringDecryptor.DecryptString("", 59391));
            AssemblyName assemblyName = new AssemblyName(StringDecryptor.DecryptString("", 60116));
            DynamicAssembly = AssemblyBuilder.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
            DynamicModule = DynamicAssembly.DefineDynamicModule(StringDecryptor.DecryptString("", 58413));
            ErrorReporter.eew(StringDecryptor.DecryptString("", 61370));
        }

        /// <summary>
        /// Yields the methods of every interface returned by GetInterfaces (recursing into each),
        /// then the methods of the type itself, so inherited members come before the type's own
        /// before sorting.
        /// </summary>
        public static IEnumerable<MethodInfo> EnumerateMethods(Type type)
        {
            foreach (Type baseInterface in type.GetInterfaces())
            {
                foreach (MethodInfo method in EnumerateMethods(baseInterface))
                {
                    yield return method;
                }
            }
            foreach (MethodInfo method in type.GetMethods())
            {
                yield return method;
            }
        }

        /// <summary>
        /// Returns default(T) for a null pointer; otherwise builds or reuses the generated proxy
        /// for the object's vtable and wraps the pointer. Any exception is passed to ErrorReporter
        /// and rethrown unchanged.
        /// </summary>
        public static T CreateNativeInvoker<T>(IntPtr pointer)
        {
            ErrorReporter.eew(string.Format(StringDecryptor.DecryptString("", 58583), typeof(T)));
            try
            {
                if (pointer == IntPtr.Zero)
                {
                    return default(T);
                }
                Type type = typeof(T);
                // The vtable address is the cache key, so two objects are only assumed to share
                // generated code when their first pointer-sized fields match.
                IntPtr vtable = Marshal.ReadIntPtr(pointer);
                Func<IntPtr, object> factory;
                // The lock covers both the lookup and the whole generation, which also serializes
                // use of the shared ModuleBuilder.
                lock (FactoryCache)
                {
                    if (!FactoryCache.TryGetValue(vtable, out factory))
                    {
                        ErrorReporter.eew(StringDecryptor.DecryptString("", 61434));
                        string holderName = string.Concat(type.Name, StringDecryptor.DecryptString("", 61863));
                        // Abstract plus sealed makes the holder a static class; it only carries
                        // the delegate fields and the initializer that fills them.
                        TypeBuilder holderBuilder = DynamicModule.DefineType(holderName, TypeAttributes.Abstract | TypeAttributes.Sealed | TypeAttributes.BeforeFieldInit);
                        // This is the holder's static initializer; the IL emitted into it below
                        // runs once, when a proxy method first touches one of the holder's fields.
                        ConstructorBuilder typeInitializer = holderBuilder.DefineConstructor(MethodAttributes.Private | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName, CallingConventions.Standard, Type.EmptyTypes);
                        ILGenerator initIl = typeInitializer.GetILGenerator();
                        // Two Marshal methods are looked up by name, one generic and one not; the
                        // generic form is used whenever it exists and the non-generic one only as
                        // a fallback.
                        MethodInfo genericGetDelegate = typeof(Marshal).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(method => method.Name == StringDecryptor.DecryptString("", 57944) && method.IsGenericMethod).FirstOrDefault();
                        MethodInfo getDelegate = typeof(Marshal).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(method => method.Name == StringDecryptor.DecryptString("", 62764) && !method.IsGenericMethod).FirstOrDefault();
                        LocalBuilder vtableLocal = initIl.DeclareLocal(typeof(IntPtr));
                        // The vtable address is baked into the initializer as a constant and
                        // constructed in place into a local, picking the int or long IntPtr
                        // constructor by pointer size.
                        initIl.Emit(OpCodes.Ldloca, vtableLocal);
                        if (IntPtr.Size == 4)
                        {
                            initIl.Emit(OpCodes.Ldc_I4, vtable.ToInt32());
                            initIl.Emit(OpCodes.Call, typeof(IntPtr).GetConstructor(new Type[] { typeof(int) }));
                        }
                        else
                        {
                            initIl.Emit(OpCodes.Ldc_I8, vtable.ToInt64());
                            initIl.Emit(OpCodes.Call, typeof(IntPtr).GetConstructor(new Type[] { typeof(long) }));
                        }
                        // Each method must carry RangeAttribute, or this sort throws. Slot only
                        // sets the order; the byte offset read for each method is counted up from
                        // the loop position, not computed from Slot.
                        MethodInfo[] methods = EnumerateMethods(typeof(T)).OrderBy(method => method.GetCustomAttribute<RangeAttribute>().Slot).ToArray();
                        MethodInfo readIntPtr = typeof(Marshal).GetMethod(StringDecryptor.DecryptString("", 60577), new Type[] { typeof(IntPtr), typeof(int) });
                        // Reading starts at the third vtable entry. On a 64-bit process the
                        // methods in sorted order read offsets 16, 24, 32 and so on; on 32-bit, 8,
                        // 12, 16.
                        int offset = IntPtr.Size * 2;
                        foreach (MethodInfo method in methods)
                        {
                            ParameterInfo[] parameters = method.GetParameters();
                            ErrorReporter.eew(string.Format(StringDecryptor.DecryptString("", 63405), method.ReturnType, string.Join(StringDecryptor.DecryptString("", 63637), parameters.Select(param => param.ParameterType.Name))));
                            // Each interface method gets its own sealed MulticastDelegate
                            // subclass, named from the interface and method names, whose
                            // constructor and Invoke are runtime-implemented as delegates require.
                            TypeBuilder delegateBuilder = DynamicModule.DefineType(string.Concat(type.Name, StringDecryptor.DecryptString("", 62721), method.Name, StringDecryptor.DecryptString("", 58238)), TypeAttributes.Sealed, typeof(MulticastDelegate));
                            ConstructorInfo attributeConstructor = typeof(UnmanagedFunctionPointerAttribute).GetConstructor(new Type[] { typeof(CallingConvention) });
                            // ThisCall means the first Invoke argument, the native object pointer,
                            // is passed as the native this.
                            CustomAttributeBuilder callingConventionAttribute = new CustomAttributeBuilder(attributeConstructor, new object[] { CallingConvention.ThisCall });
                            delegateBuilder.SetCustomAttribute(callingConventionAttribute);
                            ConstructorBuilder delegateConstructor = delegateBuilder.DefineConstructor(MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName, CallingConventions.Standard | CallingConventions.HasThis, new Type[] { typeof(object), typeof(IntPtr) });
                            delegateConstructor.SetImplementationFlags(MethodImplAttributes.Runtime | MethodImplAttributes.Managed);
                            // Invoke's signature is the native form: an IntPtr for the object
                            // pointer, followed by each parameter mapped through GetNativeType,
                            // and the return type mapped the same way.
                            MethodBuilder invokeBuilder = delegateBuilder.DefineMethod(StringDecryptor.DecryptString("", 59958), MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot, CallingConventions.Standard | CallingConventions.HasThis, GetNativeType(method.ReturnType), new Type[] { typeof(IntPtr) }.Concat(parameters.Select(param => GetNativeType(param.ParameterType))).ToArray());
                            ParameterBuilder returnParameter = invokeBuilder.DefineParameter(0, ParameterAttributes.Retval, null);
                            CustomAttributeBuilder marshalAttribute = GetMarshalAttribute(method.ReturnType);
                            if (marshalAttribute != null)
                            {
                                returnParameter.SetCustomAttribute(marshalAttribute);
                            }
                            for (int index = 0; index < parameters.Length; index++)
                            {
                                // Position 1 is the leading IntPtr, so managed parameter index 0
                                // becomes position 2; only bool parameters get a MarshalAs
                                // attribute.
                                ParameterBuilder parameterBuilder = invokeBuilder.DefineParameter(index + 2, ParameterAttributes.In, parameters[index].Name);
                                marshalAttribute = GetMarshalAttribute(parameters[index].ParameterType);
                                if (marshalAttribute != null)
                                {
                                    parameterBuilder.SetCustomAttribute(marshalAttribute);
                                }
                            }
                            invokeBuilder.SetImplementationFlags(MethodImplAttributes.Runtime | MethodImplAttributes.Managed);
                            // The delegate type must be finished here because its Type is needed
                            // for the holder field and for the delegate-creating call emitted
                            // next.
                            Type delegateType = delegateBuilder.CreateType();
                            FieldBuilder delegateField = holderBuilder.DefineField(string.Concat(method.Name, StringDecryptor.DecryptString("", 62807)), delegateType, FieldAttributes.Public | FieldAttributes.Static);
                            // Emits, per method: read the pointer at the current offset from the
                            // vtable, turn it into a delegate of this method's type, and store it
                            // in the static field.
                            initIl.Emit(OpCodes.Ldloc, vtableLocal);
                            initIl.EmitLdcI4(offset);
                            initIl.Emit(OpCodes.Call, readIntPtr);
                            // With the generic Marshal method, the type is supplied as a type
                            // argument; otherwise the delegate type is pushed as a Type object,
                            // via a Type method found by name, after the pointer.
                            if (genericGetDelegate != null)
                            {
                                getDelegate = genericGetDelegate.MakeGenericMethod(new Type[] { delegateType });
                            }
                            else
                            {
                                MethodInfo getTypeFromHandle = typeof(Type).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(candidate => candidate.Name == StringDecryptor.DecryptString("", 63107)).First();
                                initIl.Emit(OpCodes.Ldtoken, delegateType);
                                initIl.Emit(OpCodes.Call, getTypeFromHandle);
                            }
                            initIl.Emit(OpCodes.Call, getDelegate);
                            initIl.Emit(OpCodes.Stsfld, delegateField);
                            // Advances one pointer width per method, so vtable entries are assumed
                            // to be laid out contiguously in sorted order.
                            offset += IntPtr.Size;
                        }
                        initIl.Emit(OpCodes.Ret);
                        // The holder must be completed before the proxy is built, since proxy
                        // methods look up its finished fields with GetField.
                        Type holderType = holderBuilder.CreateType();
                        string proxyName = string.Concat(type.Name, StringDecryptor.DecryptString("", 60746));
                        // The proxy derives from HookHandle for pointer storage and implements T
                        // with public virtual methods whose names and signatures match the
                        // interface methods.
                        TypeBuilder proxyBuilder = DynamicModule.DefineType(proxyName, TypeAttributes.AnsiClass, typeof(HookHandle), new Type[] { typeof(T) });
                        proxyBuilder.AddInterfaceImplementation(typeof(T));
                        Type baseType = typeof(HookHandle);
                        // The native pointer is taken from the first public instance property of
                        // HookHandle whose type is IntPtr.
                        PropertyInfo pointerProperty = baseType.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(prop => prop.PropertyType == typeof(IntPtr)).First();
                        MethodInfo pointerGetter = pointerProperty.GetGetMethod();
                        ConstructorInfo baseConstructor = baseType.GetConstructor(new Type[] { typeof(IntPtr) });
                        foreach (MethodInfo method in methods)
                        {
                            ParameterInfo[] parameters = method.GetParameters();
                            List<ArgumentSlot> allocatedArguments = new List<ArgumentSlot>();
                            // Each proxy method loads the holder's delegate, pushes the native
                            // pointer and converted arguments, invokes, then (unless CursorState
                            // is returned) converts and stores the result, keeps interface
                            // arguments alive, releases temporaries, calls CursorValidator and
                            // returns.
                            MethodBuilder implementation = proxyBuilder.DefineMethod(method.Name, MethodAttributes.Public | MethodAttributes.Final | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot, CallingConventions.Standard | CallingConventions.HasThis, method.ReturnType, parameters.Select(param => param.ParameterType).ToArray());
                            FieldInfo delegateField = holderType.GetField(string.Concat(method.Name, StringDecryptor.DecryptString("", 62807)));
                            MethodInfo invoke = delegateField.FieldType.GetMethod(StringDecryptor.DecryptString("", 59958), new Type[] { typeof(IntPtr) }.Concat(parameters.Select(param => GetNativeType(param.ParameterType))).ToArray());
                            ILGenerator il = implementation.GetILGenerator();
                            LocalBuilder resultLocal = null;
                            // For a CursorState return no result local is declared, and the value
                            // Invoke leaves on the stack is returned as is, with no conversion,
                            // keep-alive, release or validation step.
                            bool returnsCursorState = method.ReturnType == typeof(CursorState);
                            if (typeof(void) != method.ReturnType && !returnsCursorState)
                            {
                                resultLocal = il.DeclareLocal(method.ReturnType);
                            }
                            il.Emit(OpCodes.Ldsfld, delegateField);
                            il.Emit(OpCodes.Ldarg_0);
                            il.Emit(OpCodes.Call, pointerGetter);
                            // Argument index 0 is the proxy itself, so parameter i is loaded with
                            // ldarg i+1.
                            for (int index = 0; index < parameters.Length; index++)
                            {
                                il.EmitLdarg(index + 1);
                                // When EmitToNative reports a converted IntPtr, it is parked in a
                                // local so it can be both passed now and released after the call,
                                // then reloaded onto the stack.
                                if (il.EmitToNative(parameters[index].ParameterType))
                                {
                                    LocalBuilder nativeArgument = il.DeclareLocal(typeof(IntPtr));
                                    il.Emit(OpCodes.Stloc, nativeArgument);
                                    allocatedArguments.Add(new ArgumentSlot
                                    {
                                        Local = nativeArgument,
                                        ParameterType = parameters[index].ParameterType
                                    });
                                    il.Emit(OpCodes.Ldloc, nativeArgument);
                                }
                            }
                            // The stack now holds the delegate, the native pointer and every
                            // native argument in order, matching the Invoke signature looked up
                            // above.
                            il.Emit(OpCodes.Callvirt, invoke);
                            if (!returnsCursorState)
                            {
                                if (resultLocal != null)
                                {
                                    // The native return value is converted back to the declared
                                    // managed type before storing; with a void return nothing is
                                    // stored.
                                    il.EmitFromNative(method.ReturnType);
                                    il.Emit(OpCodes.Stloc, resultLocal);
                                }
                                MethodInfo keepAlive = typeof(GC).GetMethod(StringDecryptor.DecryptString("", 60855));
                                // Each interface-typed argument is passed to a GC method after the
                                // native call returns, so the managed object stays reachable until
                                // the call has finished.
                                for (int index = 0; index < parameters.Length; index++)
                                {
                                    if (parameters[index].ParameterType.IsInterface)
                                    {
                                        il.EmitLdarg(index + 1);
                                        il.Emit(OpCodes.Call, keepAlive);
                                    }
                                }
                                // Release runs only after the call, and EmitRelease skips
                                // interface-typed arguments even though EmitToNative stored them
                                // as slots.
                                foreach (ArgumentSlot slot in allocatedArguments)
                                {
                                    il.EmitRelease(slot.Local, slot.ParameterType);
                                }
                                // The first public static method of CursorValidator is called with
                                // nothing pushed for it; the result, if any, is already in its
                                // local.
                                MethodInfo validate = typeof(CursorValidator).GetMethods(BindingFlags.Public | BindingFlags.Static).First();
                                il.Emit(OpCodes.Call, validate);
                                if (resultLocal != null)
                                {
                                    il.Emit(OpCodes.Ldloc, resultLocal);
                                }
                            }
                            il.Emit(OpCodes.Ret);
                        }
                        // The proxy's only constructor takes the native pointer and passes it
                        // straight to HookHandle's IntPtr constructor.
                        ConstructorBuilder proxyConstructor = proxyBuilder.DefineConstructor(MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName, CallingConventions.Standard | CallingConventions.HasThis, new Type[] { typeof(IntPtr) });
                        ILGenerator constructorIl = proxyConstructor.GetILGenerator();
                        constructorIl.Emit(OpCodes.Ldarg_0);
                        constructorIl.Emit(OpCodes.Ldarg_1);
                        constructorIl.Emit(OpCodes.Call, baseConstructor);
                        constructorIl.Emit(OpCodes.Ret);
                        Type proxyType = proxyBuilder.CreateType();
                        // The factory is the compiled lambda p => new Proxy(p), returned as object
                        // so one cache can hold factories for any interface.
                        ParameterExpression pointerParameter = Expression.Parameter(typeof(IntPtr));
                        NewExpression createProxy = Expression.New(proxyType.GetConstructor(new Type[] { typeof(IntPtr) }), new Expression[] { pointerParameter });
                        Expression<Func<IntPtr, object>> factoryExpression = Expression.Lambda<Func<IntPtr, object>>(createProxy, new ParameterExpression[] { pointerParameter });
                        factory = factoryExpression.Compile();
                        // Only reached on a cache miss, so each vtable address is added once; any
                        // exception during generation leaves the cache without that entry.
                        FactoryCache.Add(vtable, factory);
                    }
                }
                ErrorReporter.eew(StringDecryptor.DecryptString("", 62827));
                // The cast succeeds because the proxy type implements T.
                T instance = (T)factory(pointer);
                ErrorReporter.eew(StringDecryptor.DecryptString("", 61543));
                return instance;
            }
            catch (Exception exception)
            {
                ErrorReporter.eew(string.Concat(StringDecryptor.DecryptString("", 59359), exception.ToString()));
                throw;
            }
        }

        /// <summary>
        /// Maps a managed type to the type used in the native delegate signature: primitives, enums
        /// and void pass through, DateTime becomes double, and everything else, interfaces
        /// included, becomes IntPtr.
        /// </summary>
        private static Type GetNativeType(Type type)
        {
            if (type.IsPrimitive || type == typeof(void) || type.IsEnum)
            {
                return type;
            }
            if (type == typeof(DateTime))
            {
                return typeof(double);
            }
            return typeof(IntPtr);
        }

        /// <summary>
        /// Only bool gets a marshalling attribute, UnmanagedType.Bool, so it is passed as a 4-byte
        /// BOOL rather than a single byte; every other type returns null.
        /// </summary>
        private static CustomAttributeBuilder GetMarshalAttribute(Type type)
        {
            if (type == typeof(bool))
            {
                ConstructorInfo constructor = typeof(MarshalAsAttribute).GetConstructor(new Type[] { typeof(UnmanagedType) });
                return new CustomAttributeBuilder(constructor, new object[] { UnmanagedType.Bool });
            }
            return null;
        }

        /// <summary>
        /// Emits the managed-to-native conversion for a value already on the stack and returns true
        /// when the result is an IntPtr that should be stored for release. Primitives and enums
        /// emit nothing; DateTime calls a DateTime method and returns false.
        /// </summary>
        private static bool EmitToNative(this ILGenerator il, Type type)
        {
            if (type.IsPrimitive || type.IsEnum)
            {
                return false;
            }
            if (type == typeof(DateTime))
            {
                MethodInfo toNative = typeof(DateTime).GetMethod(StringDecryptor.DecryptString("", 57774));
                il.Emit(OpCodes.Call, toNative);
                return false;
            }
            // Interfaces use the single generic NativeBridge method that returns IntPtr,
            // instantiated for the interface type.
            if (type.IsInterface)
            {
                MethodInfo genericConverter = typeof(NativeBridge).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(method => method.IsGenericMethod && method.ReturnType == typeof(IntPtr)).First();
                MethodInfo converterForType = genericConverter.MakeGenericMethod(new Type[] { type });
                il.Emit(OpCodes.Call, converterForType);
                return true;
            }
            // Other types need a NativeBridge method taking exactly that type and returning
            // IntPtr; a type with none fails with NotSupportedException while the proxy is being
            // generated, not when it is called.
            MethodInfo converter = typeof(NativeBridge).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(method => method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType == type && method.ReturnType == typeof(IntPtr)).FirstOrDefault();
            if (converter == null)
            {
                throw new NotSupportedException(string.Format(StringDecryptor.DecryptString("", 59860), type));
            }
            il.Emit(OpCodes.Call, converter);
            return true;
        }

        /// <summary>
        /// Mirror of EmitToNative for return values: primitives, enums and void are left as is,
        /// DateTime goes through a DateTime method, interfaces through NativeBridge's generic
        /// IntPtr-taking method, and other types need an exact NativeBridge converter or generation
        /// throws.
        /// </summary>
        private static void EmitFromNative(this ILGenerator il, Type type)
        {
            if (type.IsPrimitive || type == typeof(void) || type.IsEnum)
            {
                return;
            }
            if (type == typeof(DateTime))
            {
                MethodInfo fromNative = typeof(DateTime).GetMethod(StringDecryptor.DecryptString("", 62958));
                il.Emit(OpCodes.Call, fromNative);
                return;
            }
            if (type.IsInterface)
            {
                MethodInfo genericConverter = typeof(NativeBridge).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(method => method.IsGenericMethod && method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType == typeof(IntPtr)).First();
                MethodInfo converterForType = genericConverter.MakeGenericMethod(new Type[] { type });
                il.Emit(OpCodes.Call, converterForType);
                return;
            }
            MethodInfo converter = typeof(NativeBridge).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(method => method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType == typeof(IntPtr) && method.ReturnType == type).FirstOrDefault();
            if (converter == null)
            {
                throw new NotSupportedException(string.Format(StringDecryptor.DecryptString("", 62657), type));
            }
            il.Emit(OpCodes.Call, converter);
        }

        /// <summary>
        /// Emits the release of a converted argument held in a local, using NativeBridge's method
        /// that takes an IntPtr and returns void, instantiated with the argument's managed type.
        /// </summary>
        private static void EmitRelease(this ILGenerator il, LocalBuilder local, Type type)
        {
            // These types never hold a converter-owned IntPtr that needs freeing here, so nothing
            // is emitted for them.
            if (type.IsPrimitive || type == typeof(void) || type.IsEnum || type == typeof(DateTime) || type.IsInterface)
            {
                return;
            }
            MethodInfo release = typeof(NativeBridge).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(method => method.GetParameters().Length == 1 && method.GetParameters()[0].ParameterType == typeof(IntPtr) && method.ReturnType == typeof(void)).FirstOrDefault();
            MethodInfo releaseForType = release.MakeGenericMethod(new Type[] { type });
            il.Emit(OpCodes.Ldloc, local);
            il.Emit(OpCodes.Call, releaseForType);
        }

        /// <summary>
        /// Uses the one-byte ldc.i4.N forms for 0 through 8 and the general ldc.i4 otherwise; for
        /// example a vtable offset of 16 emits ldc.i4 16.
        /// </summary>
        private static void EmitLdcI4(this ILGenerator il, int value)
        {
            switch (value)
            {
                case 0:
                    il.Emit(OpCodes.Ldc_I4_0);
                    break;
                case 1:
                    il.Emit(OpCodes.Ldc_I4_1);
                    break;
                case 2:
                    il.Emit(OpCodes.Ldc_I4_2);
                    break;
                case 3:
                    il.Emit(OpCodes.Ldc_I4_3);
                    break;
                case 4:
                    il.Emit(OpCodes.Ldc_I4_4);
                    break;
                case 5:
                    il.Emit(OpCodes.Ldc_I4_5);
                    break;
                case 6:
                    il.Emit(OpCodes.Ldc_I4_6);
                    break;
                case 7:
                    il.Emit(OpCodes.Ldc_I4_7);
                    break;
                case 8:
                    il.Emit(OpCodes.Ldc_I4_8);
                    break;
                default:
                    il.Emit(OpCodes.Ldc_I4, value);
                    break;
            }
        }

        /// <summary>
        /// Picks the shortest ldarg form: ldarg.0 to ldarg.3 for indices 0 to 3, ldarg.s below 256,
        /// ldarg below 65536, and throws ArgumentOutOfRangeException past that.
        /// </summary>
        private static void EmitLdarg(this ILGenerator il, int index)
        {
            if (index < 4)
            {
                switch (index)
                {
                    case 0:
                        il.Emit(OpCodes.Ldarg_0);
                        break;
                    case 1:
                        il.Emit(OpCodes.Ldarg_1);
                        break;
                    case 2:
                        il.Emit(OpCodes.Ldarg_2);
                        break;
                    case 3:
                        il.Emit(OpCodes.Ldarg_3);
                        break;
                }
            }
            else if (index < 256)
            {
                il.Emit(OpCodes.Ldarg_S, (byte)index);
            }
            else if (index < 65536)
            {
                il.Emit(OpCodes.Ldarg, (ushort)index);
            }
            else
            {
                throw new ArgumentOutOfRangeException(StringDecryptor.DecryptString("", 57360));
            }
        }

        /// <summary>
        /// Pairs the local holding a converted IntPtr argument with the parameter's managed type,
        /// which selects the release method emitted after the native call.
        /// </summary>
        internal class ArgumentSlot
        {
            public LocalBuilder Local;

            public Type ParameterType;
        }
    }
}
