using System;
using System.Collections.Generic;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.Internal
{
	public static class NativeMarshalHelper
	{
		
		// Marshaling Directions: .NET to native
		public static IntPtr AllocUtf8String(string a)
		{
			if (a == null)
			{
				return IntPtr.Zero;
			}
			
			byte[] bytes = StaticInstanceHolder242.cqog(StaticInstanceHolder074.cqbi(), a);
			IntPtr buffer = StaticInstanceHolder328.cquw(StaticInstanceHolder062.cqak(), bytes.Length + 1);
			StaticInstanceHolder329.cquy(bytes, 0, buffer, bytes.Length);
			StaticInstanceHolder330.cqva(buffer, bytes.Length, 0);
			return buffer;
		}
		
		// Marshaling Directions: .NET to native
		public static IntPtr AllocByteArray(byte[] a)
		{
			if (a == null)
			{
				return IntPtr.Zero;
			}
			
			IntPtr buffer = StaticInstanceHolder328.cquw(StaticInstanceHolder062.cqak(), 4 + a.Length);
			StaticInstanceHolder331.cqvc(buffer, a.Length);
			StaticInstanceHolder329.cquy(a, 0, StaticInstanceHolder332.cqve(buffer, 4), a.Length);
			return buffer;
		}
		
		// Marshaling Directions: .NET to native
		public static IntPtr GetObjectHandle<T0>(T0 a) where T0 : class
		{
			if (a == null)
			{
				return IntPtr.Zero;
			}
			
			return StaticInstanceHolder333.cqvg(a as NativeHook);
		}
		
		// Marshaling Directions: .NET to native
		public static IntPtr WriteBoxedValue(object a)
		{
			IntPtr buffer = StaticInstanceHolder328.cquw(StaticInstanceHolder062.cqak(), StaticInstanceHolder334.cqvi() + 8);
			
			if (a is bool boolValue)
			{
				StaticInstanceHolder331.cqvc(buffer, 1);
				StaticInstanceHolder335.cqvk(buffer, StaticInstanceHolder334.cqvi(), boolValue ? -1 : 0);
				return buffer;
			}
			
			if (a is int intValue)
			{
				StaticInstanceHolder331.cqvc(buffer, 2);
				StaticInstanceHolder335.cqvk(buffer, StaticInstanceHolder334.cqvi(), intValue);
				return buffer;
			}
			
			if (a is double doubleValue)
			{
				StaticInstanceHolder331.cqvc(buffer, 3);
				StaticInstanceHolder337.cqvo(buffer, StaticInstanceHolder334.cqvi(), StaticInstanceHolder336.cqvm(doubleValue));
				return buffer;
			}
			
			if (a is string stringValue)
			{
				StaticInstanceHolder331.cqvc(buffer, 4);
				StaticInstanceHolder339.cqvs(buffer, StaticInstanceHolder334.cqvi(), StaticInstanceHolder338.cqvq(stringValue));
				return buffer;
			}
			
			if (a is System.DateTime dateValue)
			{
				StaticInstanceHolder331.cqvc(buffer, 5);
				dateValue = StaticInstanceHolder121.cqey(ref dateValue);
				StaticInstanceHolder337.cqvo(buffer, StaticInstanceHolder334.cqvi(), StaticInstanceHolder336.cqvm(StaticInstanceHolder236.cqnu(ref dateValue)));
				return buffer;
			}
			
			throw StaticInstanceHolder340.cqvu(SingletonHolder1305.Join2(StringResourceDecoder.Decrypt("", 60583), SingletonHolder1745.ToText(Slot431.cppe(a)), StringResourceDecoder.Decrypt("", 63586)));
		}
		
		// Marshaling Directions: native to .NET
		public static string ReadUtf8String(IntPtr a)
		{
			if (StaticInstanceHolder319.cque(a, IntPtr.Zero))
			{
				return null;
			}
			
			try
			{
				int length = 0;
				byte current = StaticInstanceHolder341.cqvw(a);
				while (current != 0)
				{
					length++;
					current = StaticInstanceHolder342.cqvy(a, length);
				}
				
				byte[] bytes = new byte[length];
				StaticInstanceHolder343.cqwa(a, bytes, 0, bytes.Length);
				return StaticInstanceHolder217.cqmi(StaticInstanceHolder074.cqbi(), bytes);
			}
			finally
			{
				StaticInstanceHolder344.cqwc(StaticInstanceHolder062.cqak(), a);
			}
		}
		
		// Marshaling Directions: native to .NET
		public static byte[] ReadByteArray(IntPtr a)
		{
			if (StaticInstanceHolder319.cque(a, IntPtr.Zero))
			{
				return null;
			}
			
			try
			{
				int length = StaticInstanceHolder345.cqwe(a);
				byte[] bytes = new byte[length];
				StaticInstanceHolder343.cqwa(StaticInstanceHolder332.cqve(a, 4), bytes, 0, bytes.Length);
				return bytes;
			}
			finally
			{
				StaticInstanceHolder344.cqwc(StaticInstanceHolder062.cqak(), a);
			}
		}
		
		// Marshaling Directions: native to .NET
		public static LicenseInfo[] ReadItemList(IntPtr a)
		{
			LicenseInfo[] c;
			try
			{
				System.Collections.Generic.List<LicenseInfo> d = StaticInstanceHolder346.cqwg();
				
				int e = 0;
				int f = e + StaticInstanceHolder347.cqwi();
				int g = f + StaticInstanceHolder347.cqwi();
				int h = g + StaticInstanceHolder347.cqwi();
				int i = h + StaticInstanceHolder347.cqwi();
				int k = i + StaticInstanceHolder347.cqwi();
				int l = k + 4;
				int m = l + 4;
				
				while (StaticInstanceHolder360.cqxi(a, IntPtr.Zero))
				{
					LicenseInfo n = StaticInstanceHolder348.cqwk();
					IntPtr o = StaticInstanceHolder349.cqwm(a, e);
					StaticInstanceHolder351.cqwq(n, StaticInstanceHolder350.cqwo(StaticInstanceHolder349.cqwm(a, f)));
					StaticInstanceHolder352.cqws(n, StaticInstanceHolder350.cqwo(StaticInstanceHolder349.cqwm(a, g)));
					StaticInstanceHolder356.cqxa(n, StaticInstanceHolder350.cqwo(StaticInstanceHolder349.cqwm(a, h)));
					StaticInstanceHolder357.cqxc(n, StaticInstanceHolder350.cqwo(StaticInstanceHolder349.cqwm(a, i)));
					StaticInstanceHolder354.cqww(n, (LevelKind)StaticInstanceHolder353.cqwu(a, k));
					StaticInstanceHolder355.cqwy(n, StaticInstanceHolder353.cqwu(a, l));
					StaticInstanceHolder358.cqxe(n, StaticInstanceHolder353.cqwu(a, m) != 0);
					StaticInstanceHolder359.cqxg(d, n);
					StaticInstanceHolder344.cqwc(StaticInstanceHolder062.cqak(), a);
					a = o;
				}
				
				c = StaticInstanceHolder361.cqxk(d);
			}
			finally
			{
				StaticInstanceHolder344.cqwc(StaticInstanceHolder062.cqak(), a);
			}
			return c;
		}
		
		// Marshaling Directions: native to .NET
		public static T0 ReadObject<T0>(IntPtr a) where T0 : class
		{
			return DelegateProxyFactory.GetNativeFunction<T0>(a);
		}
		
		// Marshaling Directions: native to .NET
		public static System.Guid ReadGuid(IntPtr a)
		{
			byte[] b = StaticInstanceHolder362.cqxm(a);
			return new System.Guid(b);
		}
		
		// Marshaling Directions: native to .NET
		public static object ReadBoxedValue(IntPtr a)
		{
			if (StaticInstanceHolder319.cque(a, IntPtr.Zero))
			{
				return null;
			}
			
			int tag = StaticInstanceHolder345.cqwe(a);
			try
			{
				switch (tag)
				{
					case 1:
						return StaticInstanceHolder353.cqwu(a, StaticInstanceHolder334.cqvi()) != 0;
					
					case 2:
						return StaticInstanceHolder353.cqwu(a, StaticInstanceHolder334.cqvi());
					
					case 3:
						return StaticInstanceHolder364.cqxq(StaticInstanceHolder363.cqxo(a, StaticInstanceHolder334.cqvi()));
					
					case 4:
						return StaticInstanceHolder350.cqwo(StaticInstanceHolder349.cqwm(a, StaticInstanceHolder334.cqvi()));
					
					case 5:
						System.DateTime e = StaticInstanceHolder365.cqxs(StaticInstanceHolder364.cqxq(StaticInstanceHolder363.cqxo(a, StaticInstanceHolder334.cqvi())));
						return StaticInstanceHolder366.cqxu(e, System.DateTimeKind.Utc);
					
					default:
						throw StaticInstanceHolder340.cqvu(SingletonHolder3315.cofi(StringResourceDecoder.Decrypt("", 57591), tag));
				}
			}
			finally
			{
				StaticInstanceHolder344.cqwc(StaticInstanceHolder062.cqak(), a);
			}
		}
		
		// Marshaling Directions: native to .NET
		public static BytePair ReadStructPair(IntPtr a)
		{
			try
			{
				BytePair f = StaticInstanceHolder367.cqxw();
				StaticInstanceHolder369.cqya(f, StaticInstanceHolder362.cqxm(StaticInstanceHolder368.cqxy(a)));
				
				StaticInstanceHolder370.cqyc(f, StaticInstanceHolder362.cqxm(StaticInstanceHolder349.cqwm(a, StaticInstanceHolder347.cqwi())));
				return f;
			}
			finally
			{
				StaticInstanceHolder344.cqwc(StaticInstanceHolder062.cqak(), a);
			}
		}
		
		// Marshaling Directions: native to .NET
		public static NameRecord ReadStructTriple(IntPtr a)
		{
			try
			{
				NameRecord f = StaticInstanceHolder371.cqye();
				StaticInstanceHolder372.cqyg(f, StaticInstanceHolder350.cqwo(StaticInstanceHolder368.cqxy(a)));
				
				StaticInstanceHolder373.cqyi(f, StaticInstanceHolder353.cqwu(a, StaticInstanceHolder347.cqwi()));
				return f;
			}
			finally
			{
				StaticInstanceHolder344.cqwc(StaticInstanceHolder062.cqak(), a);
			}
		}
		
		// Marshaling Directions: native to .NET
		public static ActivationResult ReadActivationInfo(IntPtr a)
		{
			try
			{
				ActivationResult f = StaticInstanceHolder374.cqyk();
				StaticInstanceHolder375.cqym(f, StaticInstanceHolder362.cqxm(StaticInstanceHolder368.cqxy(a)));
				
				StaticInstanceHolder376.cqyo(f, (ObriNo.Licensing.Core.ActivationError)StaticInstanceHolder353.cqwu(a, StaticInstanceHolder347.cqwi()));
				return f;
			}
			finally
			{
				StaticInstanceHolder344.cqwc(StaticInstanceHolder062.cqak(), a);
			}
		}
		
		// Marshaling Directions: .NET to native
		public static void FreeHandleIfReference<T0>(IntPtr a)
		{
			if (StaticInstanceHolder377.cqyq(SingletonHolder0294.cnib(typeof(T0).TypeHandle), SingletonHolder0294.cnib(typeof(object).TypeHandle)))
			{
				StaticInstanceHolder378.cqys(a);
				return;
			}
			
			if (!StaticInstanceHolder379.cqyu(SingletonHolder0294.cnib(typeof(T0).TypeHandle)))
			{
				StaticInstanceHolder344.cqwc(StaticInstanceHolder062.cqak(), a);
			}
		}
		
	}
}
