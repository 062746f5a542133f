/*
 * Builds managed implementations of an interface at run time, each forwarding its calls through
 * slots of a native function table. MarshalToDelegate derives a key from the pointer. The first
 * time it sees a key, it emits three kinds of type into one shared dynamic module. These are a
 * ThisCall delegate type per interface method, a static holder whose initializer fills one
 * delegate field per slot, and a proxy deriving from CachedHandle that calls those fields with its
 * handle as the first argument. The proxy constructor is compiled and cached per key under a lock.
 * The internal helpers pick native types, marshalling attributes and conversion calls for
 * parameters and results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;
public static class DelegateBridge
{
	/// <summary>
	/// Every generated type goes into this one module. It is created once in the static constructor
	/// and used only inside the lock in MarshalToDelegate.
	/// </summary>
	private static ModuleBuilder moduleBuilder;

	private static AssemblyBuilder assemblyBuilder;

	/// <summary>
	/// Maps each key from MarshalToDelegate to a compiled proxy constructor. The key is the table
	/// value alone, so every later call with the same value reuses the factory built first. All
	/// reads and writes happen under lock(factories).
	/// </summary>
	private static IDictionary<IntPtr, Func<IntPtr, object>> factories;

	static DelegateBridge()
	{
		factories = new Dictionary<IntPtr, Func<IntPtr, object>>();
		SingletonHolder0992.rwz(StringDecoder.Decode("", 58334));
		AssemblyName assemblyName = SingletonHolder4242.swa(StringDecoder.Decode("", 62921));
		// AssemblyBuilderAccess.Run keeps the generated assembly in memory only, with no option to
		// save it.
		assemblyBuilder = SingletonHolder4252.swc(assemblyName, AssemblyBuilderAccess.Run);
		moduleBuilder = SingletonHolder4262.swe(assemblyBuilder, StringDecoder.Decode("", 62942));
		SingletonHolder0992.rwz(StringDecoder.Decode("", 60669));
	}

	/// <summary>
	/// Yields lazily: first the methods of every type that tcc returns for the argument, then the
	/// methods tck returns. Nothing is deduplicated, so a method found by both appears twice.
	/// </summary>
	public static IEnumerable<MethodInfo> EnumerateTypeMethods(Type type)
	{
		foreach (Type baseInterface in SingletonHolder5032.tcc(type))
		{
			foreach (MethodInfo inherited in SingletonHolder5042.tce(baseInterface))
			{
				yield return inherited;
			}
		}
		foreach (MethodInfo method in SingletonHolder5072.tck(type))
		{
			yield return method;
		}
	}

	/// <summary>
	/// Returns default for a zero pointer; otherwise returns a generated proxy wrapping the
	/// pointer. Any exception is logged with its text and rethrown with throw;, which keeps the
	/// original stack trace.
	/// </summary>
	public static T0 MarshalToDelegate<T0>(IntPtr pointer)
	{
		SingletonHolder0992.rwz(brz.qey(StringDecoder.Decode("", 57938), typeof(T0)));
		try
		{
			if (SingletonHolder3212.soc(pointer, IntPtr.Zero))
			{
				return default(T0);
			}
			Type interfaceType = typeof(T0);
			// This value is the cache key. Pointers yielding the same value share one proxy type
			// and one set of delegates bound to that table's slots.
			IntPtr vtable = SingletonHolder3712.sry(pointer);
			Func<IntPtr, object> factory;
			lock (factories)
			{
				if (!factories.TryGetValue(vtable, out factory))
				{
					SingletonHolder0992.rwz(StringDecoder.Decode("", 60845));
					string holderName = StringJoiner.Concat(SingletonHolder4282.swi(interfaceType), StringDecoder.Decode("", 63710));
					// Abstract plus Sealed makes a static-only holder. Its fields are filled by
					// the type initializer built below, never by a constructor.
					TypeBuilder holderType = SingletonHolder4292.swk(moduleBuilder, holderName, TypeAttributes.Abstract | TypeAttributes.Sealed | TypeAttributes.BeforeFieldInit);
					ConstructorBuilder typeInitializer = SingletonHolder4302.swm(holderType, MethodAttributes.Private | MethodAttributes.Static | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName, CallingConventions.Standard, Type.EmptyTypes);
					ILGenerator initIl = SingletonHolder4312.swo(typeInitializer);
					// These two lookups over the public static Marshal methods differ only in
					// whether tbu accepts the method. Which result is used is decided per slot
					// further down.
					MethodInfo genericGetDelegate = Enumerable.FirstOrDefault<MethodInfo>(Enumerable.Where<MethodInfo>(SingletonHolder4322.swq(typeof(Marshal), BindingFlags.Static | BindingFlags.Public), m => StringEqualityChecker.ngt(SingletonHolder4282.swi(m), StringDecoder.Decode("", 61986)) && SingletonHolder4992.tbu(m)));
					MethodInfo getDelegate = Enumerable.FirstOrDefault<MethodInfo>(Enumerable.Where<MethodInfo>(SingletonHolder4322.swq(typeof(Marshal), BindingFlags.Static | BindingFlags.Public), m => StringEqualityChecker.ngt(SingletonHolder4282.swi(m), StringDecoder.Decode("", 58144)) && !SingletonHolder4992.tbu(m)));
					LocalBuilder vtableLocal = SingletonHolder4332.sws(initIl, typeof(IntPtr));
					// Loads the local's address, so the IntPtr constructor called next initializes
					// it in place with the table value baked into the IL as a constant.
					SingletonHolder4342.swu(initIl, OpCodes.Ldloca, vtableLocal);
					// When sqi() returns 4, the value is emitted as a 32-bit constant for
					// IntPtr(int); otherwise it is emitted as a 64-bit constant for IntPtr(long).
					if (SingletonHolder3502.sqi() == 4)
					{
						SingletonHolder4362.swy(initIl, OpCodes.Ldc_I4, SingletonHolder4352.sww(ref vtable));
						SingletonHolder4382.sxc(initIl, OpCodes.Call, SingletonHolder4372.sxa(typeof(IntPtr), new Type[] { typeof(int) }));
					}
					else
					{
						SingletonHolder4402.sxg(initIl, OpCodes.Ldc_I8, SingletonHolder4392.sxe(ref vtable));
						SingletonHolder4382.sxc(initIl, OpCodes.Call, SingletonHolder4372.sxa(typeof(IntPtr), new Type[] { typeof(long) }));
					}
					// Sorting by the StatusCodeAttribute value decides which slot each method
					// reads. The attribute values, not declaration order, define the table layout.
					MethodInfo[] methods = Enumerable.ToArray<MethodInfo>(Enumerable.OrderBy<MethodInfo, int>(SingletonHolder4412.sxi(typeof(T0)), m => SingletonHolder5002.tbw(m.GetCustomAttribute<StatusCodeAttribute>())));
					MethodInfo readSlot = SingletonHolder4422.sxk(typeof(Marshal), StringDecoder.Decode("", 63018), new Type[] { typeof(IntPtr), typeof(int) });
					// The first slot read is two sqi() units in, and each method advances by one
					// unit. Example: if sqi() returns 8, the first method reads offset 16, the
					// second 24 and the third 32.
					int slotOffset = SingletonHolder3502.sqi() * 2;
					foreach (MethodInfo method in methods)
					{
						SingletonHolder0992.rwz(SingletonHolder4222.svw(StringDecoder.Decode("", 60143), SingletonHolder4432.sxm(method), SingletonHolder285.pil(StringDecoder.Decode("", 58587), Enumerable.Select<ParameterInfo, string>(SingletonHolder4442.sxo(method), parameterInfo => SingletonHolder4282.swi(SingletonHolder4552.syk(parameterInfo))))));
						// Each delegate type is sealed, derives from MulticastDelegate and is
						// marked ThisCall. The native function therefore receives the leading
						// IntPtr as its this pointer.
						TypeBuilder delegateType = SingletonHolder4452.sxq(moduleBuilder, PathBuilder.nmv(SingletonHolder4282.swi(interfaceType), StringDecoder.Decode("", 60973), SingletonHolder4282.swi(method), StringDecoder.Decode("", 60753)), TypeAttributes.Sealed, typeof(MulticastDelegate));
						ConstructorInfo attributeConstructor = SingletonHolder4372.sxa(typeof(UnmanagedFunctionPointerAttribute), new Type[] { typeof(CallingConvention) });
						CustomAttributeBuilder callingConventionAttribute = SingletonHolder4462.sxs(attributeConstructor, new object[] { (object)CallingConvention.ThisCall });
						SingletonHolder4472.sxu(delegateType, callingConventionAttribute);
						ConstructorBuilder delegateConstructor = SingletonHolder4302.swm(delegateType, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName, CallingConventions.Standard | CallingConventions.HasThis, new Type[] { typeof(object), typeof(IntPtr) });
						// CodeTypeMask has the same value as MethodImplAttributes.Runtime.
						// Delegate constructors and Invoke need that setting because they carry no
						// IL body.
						SingletonHolder4482.sxw(delegateConstructor, MethodImplAttributes.CodeTypeMask);
						// Invoke takes an extra leading IntPtr followed by each interface
						// parameter type passed through sxy. Its return type is passed through sxy
						// as well.
						MethodBuilder invokeBuilder = SingletonHolder4502.sya(delegateType, StringDecoder.Decode("", 58628), MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot, CallingConventions.Standard | CallingConventions.HasThis, SingletonHolder4492.sxy(SingletonHolder4432.sxm(method)), Enumerable.ToArray<Type>(Enumerable.Concat<Type>(new Type[] { typeof(IntPtr) }, Enumerable.Select<ParameterInfo, Type>(SingletonHolder4442.sxo(method), parameterInfo => SingletonHolder4492.sxy(SingletonHolder4552.syk(parameterInfo))))));
						ParameterBuilder returnParameter = SingletonHolder4512.syc(invokeBuilder, 0, ParameterAttributes.Retval, null);
						CustomAttributeBuilder marshalAttribute = SingletonHolder4522.sye(SingletonHolder4432.sxm(method));
						if (marshalAttribute != null)
						{
							SingletonHolder4532.syg(returnParameter, marshalAttribute);
						}
						for (int index = 0; index < SingletonHolder4442.sxo(method).Length; index++)
						{
							// Position 0 is the return value and position 1 is the leading IntPtr,
							// so parameter index maps to position index + 2. For example, the
							// first declared parameter becomes position 2.
							ParameterBuilder parameterBuilder = SingletonHolder4512.syc(invokeBuilder, index + 2, ParameterAttributes.In, SingletonHolder4542.syi(SingletonHolder4442.sxo(method)[index]));
							marshalAttribute = SingletonHolder4522.sye(SingletonHolder4552.syk(SingletonHolder4442.sxo(method)[index]));
							if (marshalAttribute != null)
							{
								SingletonHolder4532.syg(parameterBuilder, marshalAttribute);
							}
						}
						SingletonHolder4562.sym(invokeBuilder, MethodImplAttributes.CodeTypeMask);
						// The delegate type has to be created before a field of that type can be
						// declared or a Marshal method can be closed over it.
						Type builtDelegateType = SingletonHolder4572.syo(delegateType);
						FieldBuilder delegateField = SingletonHolder4582.syq(holderType, StringJoiner.Concat(SingletonHolder4282.swi(method), StringDecoder.Decode("", 61383)), builtDelegateType, FieldAttributes.FamANDAssem | FieldAttributes.Family | FieldAttributes.Static);
						// For each slot the initializer pushes the table value and the offset,
						// reads the slot through readSlot, turns the function pointer into a
						// delegate and stores it in the method's static field.
						SingletonHolder4342.swu(initIl, OpCodes.Ldloc, vtableLocal);
						SingletonHolder4592.sys(initIl, slotOffset);
						SingletonHolder4602.syu(initIl, OpCodes.Call, readSlot);
						// If a generic Marshal method was found, it is closed over this delegate
						// type. Otherwise ldtoken plus a public static Type method push a Type
						// object as the extra argument for the non-generic call.
						if (SingletonHolder4612.syw(genericGetDelegate, null))
						{
							getDelegate = SingletonHolder4622.syy(genericGetDelegate, new Type[] { builtDelegateType });
						}
						else
						{
							MethodInfo typeFromHandle = Enumerable.First<MethodInfo>(Enumerable.Where<MethodInfo>(SingletonHolder4322.swq(typeof(Type), BindingFlags.Static | BindingFlags.Public), m => StringEqualityChecker.ngt(SingletonHolder4282.swi(m), StringDecoder.Decode("", 60232))));
							SingletonHolder4632.sza(initIl, OpCodes.Ldtoken, builtDelegateType);
							SingletonHolder4602.syu(initIl, OpCodes.Call, typeFromHandle);
						}
						SingletonHolder4602.syu(initIl, OpCodes.Call, getDelegate);
						SingletonHolder4642.szc(initIl, OpCodes.Stsfld, delegateField);
						slotOffset += SingletonHolder3502.sqi();
					}
					SingletonHolder4652.sze(initIl, OpCodes.Ret);
					// Creating the holder does not run its initializer. The runtime runs it, and
					// so reads the table slots, at or before the first access to a delegate field.
					Type builtHolderType = SingletonHolder4572.syo(holderType);
					string proxyName = StringJoiner.Concat(SingletonHolder4282.swi(interfaceType), StringDecoder.Decode("", 61782));
					// Because the proxy implements T0, the object the factory returns can be cast
					// to T0.
					TypeBuilder proxyType = SingletonHolder4672.szi(moduleBuilder, proxyName, TypeAttributes.AnsiClass, typeof(CachedHandle), new Type[] { typeof(T0) });
					SingletonHolder4682.szk(proxyType, typeof(T0));
					Type baseType = typeof(CachedHandle);
					// The first public instance IntPtr property of CachedHandle supplies the
					// native this pointer. If CachedHandle has no such property, First throws.
					PropertyInfo handleProperty = Enumerable.First<PropertyInfo>(Enumerable.Where<PropertyInfo>(SingletonHolder4692.szm(baseType, BindingFlags.Instance | BindingFlags.Public), property => SingletonHolder3802.ssq(SingletonHolder5012.tby(property), typeof(IntPtr))));
					MethodInfo handleGetter = SingletonHolder4702.szo(handleProperty);
					ConstructorInfo baseConstructor = SingletonHolder4662.szg(baseType, new Type[] { typeof(IntPtr) });
					foreach (MethodInfo method in methods)
					{
						List<LocalEntry> convertedLocals = new List<LocalEntry>();
						// Each implementation keeps the interface method's name and managed
						// signature. Final, Virtual and NewSlot let it serve as the interface
						// implementation.
						MethodBuilder implementation = SingletonHolder4502.sya(proxyType, SingletonHolder4282.swi(method), MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Final | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.NewSlot, CallingConventions.Standard | CallingConventions.HasThis, SingletonHolder4432.sxm(method), Enumerable.ToArray<Type>(Enumerable.Select<ParameterInfo, Type>(SingletonHolder4442.sxo(method), parameterInfo => SingletonHolder4552.syk(parameterInfo))));
						FieldInfo delegateField = SingletonHolder4722.szs(builtHolderType, StringJoiner.Concat(SingletonHolder4282.swi(method), StringDecoder.Decode("", 61383)));
						// Invoke is found on the holder field's delegate type using the same
						// parameter list that defined it.
						MethodInfo invoke = SingletonHolder4742.szw(SingletonHolder4732.szu(delegateField), StringDecoder.Decode("", 58628), Enumerable.ToArray<Type>(Enumerable.Concat<Type>(new Type[] { typeof(IntPtr) }, Enumerable.Select<ParameterInfo, Type>(SingletonHolder4442.sxo(method), parameterInfo => SingletonHolder4492.sxy(SingletonHolder4552.syk(parameterInfo))))));
						ILGenerator il = SingletonHolder4752.szy(implementation);
						LocalBuilder resultLocal = null;
						// A method returning ConnectionState gets no result local. Further down,
						// the native result is returned as it comes back, skipping every post-call
						// step.
						bool returnsState = SingletonHolder3802.ssq(SingletonHolder4432.sxm(method), typeof(ConnectionState));
						if (!SingletonHolder3802.ssq(typeof(void), SingletonHolder4432.sxm(method)) && !returnsState)
						{
							resultLocal = SingletonHolder4332.sws(il, SingletonHolder4432.sxm(method));
						}
						// The stack for the call holds the delegate, then the handle read from
						// this proxy, then each argument.
						SingletonHolder4642.szc(il, OpCodes.Ldsfld, delegateField);
						SingletonHolder4652.sze(il, OpCodes.Ldarg_0);
						SingletonHolder4602.syu(il, OpCodes.Call, handleGetter);
						for (int index = 0; index < SingletonHolder4442.sxo(method).Length; index++)
						{
							// Argument 0 is the proxy itself, so parameter index maps to argument
							// index + 1.
							SingletonHolder4762.taa(il, index + 1);
							// When tac returns true for the parameter type, the value on the stack
							// is parked in an IntPtr local and reloaded. The local is recorded so
							// it can be released after the call.
							if (SingletonHolder4772.tac(il, SingletonHolder4552.syk(SingletonHolder4442.sxo(method)[index])))
							{
								LocalBuilder convertedLocal = SingletonHolder4332.sws(il, typeof(IntPtr));
								SingletonHolder4342.swu(il, OpCodes.Stloc, convertedLocal);
								LocalEntry entry = new LocalEntry();
								entry.Local = convertedLocal;
								entry.ParameterType = SingletonHolder4552.syk(SingletonHolder4442.sxo(method)[index]);
								SingletonHolder4792.tag(convertedLocals, entry);
								SingletonHolder4342.swu(il, OpCodes.Ldloc, convertedLocal);
							}
						}
						SingletonHolder4602.syu(il, OpCodes.Callvirt, invoke);
						// On this path the result is stored, the GC method is called on each
						// argument whose type satisfies tam, recorded locals are released and
						// StateRunner is called. The stored result is then pushed back for Ret.
						if (!returnsState)
						{
							if (resultLocal != null)
							{
								SingletonHolder4802.tai(il, SingletonHolder4432.sxm(method));
								SingletonHolder4342.swu(il, OpCodes.Stloc, resultLocal);
							}
							MethodInfo keepAlive = SingletonHolder4812.tak(typeof(GC), StringDecoder.Decode("", 58427));
							for (int index = 0; index < SingletonHolder4442.sxo(method).Length; index++)
							{
								if (SingletonHolder4822.tam(SingletonHolder4552.syk(SingletonHolder4442.sxo(method)[index])))
								{
									SingletonHolder4762.taa(il, index + 1);
									SingletonHolder4602.syu(il, OpCodes.Call, keepAlive);
								}
							}
							foreach (LocalEntry entry in convertedLocals)
							{
								SingletonHolder4852.tas(il, entry.Local, entry.ParameterType);
							}
							// Takes whichever public static method of StateRunner reflection lists
							// first; the emitted call passes it no arguments.
							MethodInfo stateRunner = Enumerable.First<MethodInfo>(SingletonHolder4322.swq(typeof(StateRunner), BindingFlags.Static | BindingFlags.Public));
							SingletonHolder4602.syu(il, OpCodes.Call, stateRunner);
							if (resultLocal != null)
							{
								SingletonHolder4342.swu(il, OpCodes.Ldloc, resultLocal);
							}
						}
						SingletonHolder4652.sze(il, OpCodes.Ret);
					}
					// The proxy constructor only forwards its IntPtr to CachedHandle's IntPtr
					// constructor.
					ConstructorBuilder proxyConstructor = SingletonHolder4302.swm(proxyType, MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.HideBySig | MethodAttributes.SpecialName | MethodAttributes.RTSpecialName, CallingConventions.Standard | CallingConventions.HasThis, new Type[] { typeof(IntPtr) });
					ILGenerator constructorIl = SingletonHolder4312.swo(proxyConstructor);
					SingletonHolder4652.sze(constructorIl, OpCodes.Ldarg_0);
					SingletonHolder4652.sze(constructorIl, OpCodes.Ldarg_1);
					SingletonHolder4382.sxc(constructorIl, OpCodes.Call, baseConstructor);
					SingletonHolder4652.sze(constructorIl, OpCodes.Ret);
					Type builtProxyType = SingletonHolder4572.syo(proxyType);
					// Builds pointer => new proxy(pointer) as an expression and compiles it once,
					// so later creations go through a cached delegate.
					ParameterExpression pointerParameter = SingletonHolder4872.taw(typeof(IntPtr));
					NewExpression creation = SingletonHolder4882.tay(SingletonHolder4662.szg(builtProxyType, new Type[] { typeof(IntPtr) }), new Expression[] { pointerParameter });
					Expression<Func<IntPtr, object>> factoryExpression = Expression.Lambda<Func<IntPtr, object>>(creation, pointerParameter);
					factory = factoryExpression.Compile();
					// Add cannot collide here because the key was just found missing and the lock
					// is still held.
					factories.Add(vtable, factory);
				}
			}
			SingletonHolder0992.rwz(StringDecoder.Decode("", 61088));
			T0 result = (T0)SingletonHolder4892.tba(factory, pointer);
			SingletonHolder0992.rwz(StringDecoder.Decode("", 61371));
			return result;
		}
		catch (Exception exception)
		{
			SingletonHolder0992.rwz(StringJoiner.Concat(StringDecoder.Decode("", 59572), StringBuilderToString.nhj(exception)));
			throw;
		}
	}

	/// <summary>
	/// Maps a managed type to the type that crosses the native boundary. Void and types passing tbc
	/// or tbe stay unchanged, DateTime becomes double, and every other type becomes IntPtr.
	/// </summary>
	internal static Type GetNativeType(Type type)
	{
		if (SingletonHolder4902.tbc(type) || SingletonHolder3802.ssq(type, typeof(void)) || SingletonHolder4912.tbe(type))
		{
			return type;
		}
		if (SingletonHolder3802.ssq(type, typeof(DateTime)))
		{
			return typeof(double);
		}
		return typeof(IntPtr);
	}

	/// <summary>
	/// Only bool gets an attribute: MarshalAs(UnmanagedType.Bool), a four-byte native BOOL. Any
	/// other type returns null, and callers then attach nothing.
	/// </summary>
	internal static CustomAttributeBuilder GetMarshalAttribute(Type type)
	{
		if (!SingletonHolder3802.ssq(type, typeof(bool)))
		{
			return null;
		}
		ConstructorInfo constructor = SingletonHolder4372.sxa(typeof(MarshalAsAttribute), new Type[] { typeof(UnmanagedType) });
		return SingletonHolder4462.sxs(constructor, new object[] { (object)UnmanagedType.Bool });
	}

	/// <summary>
	/// Emits a call turning the managed argument on the stack into its native form. Types passing
	/// tbc or tbe emit nothing and return false, and DateTime calls a DateTime method and returns
	/// false. True means the result is an IntPtr the caller records.
	/// </summary>
	internal static bool EmitArgumentConversion(this ILGenerator il, Type type)
	{
		if (SingletonHolder4902.tbc(type) || SingletonHolder4912.tbe(type))
		{
			return false;
		}
		if (SingletonHolder3802.ssq(type, typeof(DateTime)))
		{
			MethodInfo dateConversion = SingletonHolder4812.tak(typeof(DateTime), StringDecoder.Decode("", 62450));
			SingletonHolder4602.syu(il, OpCodes.Call, dateConversion);
			return false;
		}
		if (SingletonHolder4822.tam(type))
		{
			// For types satisfying tam, the first public static generic NativeInterop method
			// returning IntPtr is closed over the argument type.
			MethodInfo genericConversion = Enumerable.First<MethodInfo>(Enumerable.Where<MethodInfo>(SingletonHolder4322.swq(typeof(NativeInterop), BindingFlags.Static | BindingFlags.Public), m => SingletonHolder4992.tbu(m) && SingletonHolder3802.ssq(SingletonHolder4432.sxm(m), typeof(IntPtr))));
			MethodInfo closedConversion = SingletonHolder4622.syy(genericConversion, new Type[] { type });
			SingletonHolder4602.syu(il, OpCodes.Call, closedConversion);
			return true;
		}
		// Otherwise there must be a one-parameter NativeInterop method taking exactly this type
		// and returning IntPtr. If none exists, proxy generation throws, not the later call.
		MethodInfo conversion = Enumerable.FirstOrDefault<MethodInfo>(Enumerable.Where<MethodInfo>(SingletonHolder4322.swq(typeof(NativeInterop), BindingFlags.Static | BindingFlags.Public), m => SingletonHolder4442.sxo(m).Length == 1 && SingletonHolder3802.ssq(SingletonHolder4552.syk(SingletonHolder4442.sxo(m)[0]), type) && SingletonHolder3802.ssq(SingletonHolder4432.sxm(m), typeof(IntPtr))));
		if (SingletonHolder4932.tbi(conversion, null))
		{
			throw SingletonHolder4942.tbk(brz.qey(StringDecoder.Decode("", 59875), type));
		}
		SingletonHolder4602.syu(il, OpCodes.Call, conversion);
		return true;
	}

	/// <summary>
	/// Mirrors EmitArgumentConversion for results: it emits a call turning the native value on the
	/// stack into the declared type, or nothing for pass-through types and void.
	/// </summary>
	internal static void EmitResultConversion(this ILGenerator il, Type type)
	{
		if (SingletonHolder4902.tbc(type) || SingletonHolder3802.ssq(type, typeof(void)) || SingletonHolder4912.tbe(type))
		{
			return;
		}
		if (SingletonHolder3802.ssq(type, typeof(DateTime)))
		{
			MethodInfo dateConversion = SingletonHolder4812.tak(typeof(DateTime), StringDecoder.Decode("", 57900));
			SingletonHolder4602.syu(il, OpCodes.Call, dateConversion);
			return;
		}
		if (SingletonHolder4822.tam(type))
		{
			// Unlike the argument side, which checks only the IntPtr return, the generic form here
			// must take exactly one IntPtr parameter.
			MethodInfo genericConversion = Enumerable.First<MethodInfo>(Enumerable.Where<MethodInfo>(SingletonHolder4322.swq(typeof(NativeInterop), BindingFlags.Static | BindingFlags.Public), m => SingletonHolder4992.tbu(m) && SingletonHolder4442.sxo(m).Length == 1 && SingletonHolder3802.ssq(SingletonHolder4552.syk(SingletonHolder4442.sxo(m)[0]), typeof(IntPtr))));
			MethodInfo closedConversion = SingletonHolder4622.syy(genericConversion, new Type[] { type });
			SingletonHolder4602.syu(il, OpCodes.Call, closedConversion);
			return;
		}
		// The conversion is found by shape: one IntPtr parameter and a return type equal to the
		// requested type. A missing match throws while the proxy is being built.
		MethodInfo conversion = Enumerable.FirstOrDefault<MethodInfo>(Enumerable.Where<MethodInfo>(SingletonHolder4322.swq(typeof(NativeInterop), BindingFlags.Static | BindingFlags.Public), m => SingletonHolder4442.sxo(m).Length == 1 && SingletonHolder3802.ssq(SingletonHolder4552.syk(SingletonHolder4442.sxo(m)[0]), typeof(IntPtr)) && SingletonHolder3802.ssq(SingletonHolder4432.sxm(m), type)));
		if (SingletonHolder4932.tbi(conversion, null))
		{
			throw SingletonHolder4942.tbk(brz.qey(StringDecoder.Decode("", 60711), type));
		}
		SingletonHolder4602.syu(il, OpCodes.Call, conversion);
	}

	/// <summary>
	/// Emits the release of a converted argument held in a local. Pass-through types, void,
	/// DateTime and tam types emit nothing. Other types load the local and call the NativeInterop
	/// method that takes one IntPtr and returns void, closed over the type.
	/// </summary>
	internal static void EmitRelease(this ILGenerator il, LocalBuilder local, Type type)
	{
		if (SingletonHolder4902.tbc(type) || SingletonHolder3802.ssq(type, typeof(void)) || SingletonHolder4912.tbe(type) || SingletonHolder3802.ssq(type, typeof(DateTime)) || SingletonHolder4822.tam(type))
		{
			return;
		}
		MethodInfo genericRelease = Enumerable.FirstOrDefault<MethodInfo>(Enumerable.Where<MethodInfo>(SingletonHolder4322.swq(typeof(NativeInterop), BindingFlags.Static | BindingFlags.Public), m => SingletonHolder4442.sxo(m).Length == 1 && SingletonHolder3802.ssq(SingletonHolder4552.syk(SingletonHolder4442.sxo(m)[0]), typeof(IntPtr)) && SingletonHolder3802.ssq(SingletonHolder4432.sxm(m), typeof(void))));
		MethodInfo closedRelease = SingletonHolder4622.syy(genericRelease, new Type[] { type });
		SingletonHolder4342.swu(il, OpCodes.Ldloc, local);
		SingletonHolder4602.syu(il, OpCodes.Call, closedRelease);
	}

	/// <summary>
	/// Uses the one-byte ldc.i4.N forms for 0 through 8; every other value, negatives included,
	/// uses Ldc_I4 with a four-byte operand. For example, 3 emits Ldc_I4_3 and 9 emits Ldc_I4 9.
	/// </summary>
	internal static void EmitLoadInt32(this ILGenerator il, int value)
	{
		switch (value)
		{
		case 0:
			SingletonHolder4652.sze(il, OpCodes.Ldc_I4_0);
			break;
		case 1:
			SingletonHolder4652.sze(il, OpCodes.Ldc_I4_1);
			break;
		case 2:
			SingletonHolder4652.sze(il, OpCodes.Ldc_I4_2);
			break;
		case 3:
			SingletonHolder4652.sze(il, OpCodes.Ldc_I4_3);
			break;
		case 4:
			SingletonHolder4652.sze(il, OpCodes.Ldc_I4_4);
			break;
		case 5:
			SingletonHolder4652.sze(il, OpCodes.Ldc_I4_5);
			break;
		case 6:
			SingletonHolder4652.sze(il, OpCodes.Ldc_I4_6);
			break;
		case 7:
			SingletonHolder4652.sze(il, OpCodes.Ldc_I4_7);
			break;
		case 8:
			SingletonHolder4652.sze(il, OpCodes.Ldc_I4_8);
			break;
		default:
			SingletonHolder4362.swy(il, OpCodes.Ldc_I4, value);
			break;
		}
	}

	/// <summary>
	/// Picks the shortest ldarg form: ldarg.0 to ldarg.3 for 0–3, Ldarg_S with a byte for 4–255,
	/// and Ldarg with a two-byte operand for 256–65535. Larger indices throw; for example, 7 emits
	/// Ldarg_S 7.
	/// </summary>
	internal static void EmitLoadArgument(this ILGenerator il, int index)
	{
		if (index < 4)
		{
			switch (index)
			{
			case 0:
				SingletonHolder4652.sze(il, OpCodes.Ldarg_0);
				break;
			case 1:
				SingletonHolder4652.sze(il, OpCodes.Ldarg_1);
				break;
			case 2:
				SingletonHolder4652.sze(il, OpCodes.Ldarg_2);
				break;
			case 3:
				SingletonHolder4652.sze(il, OpCodes.Ldarg_3);
				break;
			}
			return;
		}
		if (index < 256)
		{
			SingletonHolder4962.tbo(il, OpCodes.Ldarg_S, (byte)index);
			return;
		}
		if (index < 65536)
		{
			SingletonHolder4362.swy(il, OpCodes.Ldarg, (ushort)index);
			return;
		}
		throw SingletonHolder4972.tbq(StringDecoder.Decode("", 59103));
	}

	/// <summary>
	/// Pairs a local holding a converted argument with the argument's declared type, which selects
	/// the release call made after the native call.
	/// </summary>
	internal class LocalEntry
	{
		public LocalBuilder Local;

		public Type ParameterType;
	}
}
