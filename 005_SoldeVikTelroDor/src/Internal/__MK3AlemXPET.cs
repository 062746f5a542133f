/*
 * Wraps native objects and a native library for managed callers. NativeHook reads an object's
 * vtable, turns its first two slots into thiscall delegates, calls the first on construction and
 * the second on disposal, and caches the delegate pair per vtable in a shared, locked dictionary.
 * LibraryLoader loads a DLL by path and resolves one export as a parameterless factory that
 * returns a pointer. Each Instance read calls that factory and wraps the result as
 * IStorageProvider. Disposal releases the library by calling FreeLibrary repeatedly.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
	public class NativeHook : IDisposable
	{
		private class HookTable
		{
			/// <summary>
			/// Built from vtable slot 0 and called with the object pointer as this when a
			/// NativeHook is constructed.
			/// </summary>
			public NativeHook.InstallCallback Install;

			/// <summary>
			/// Built from vtable slot 1 and called from Dispose with the same pointer.
			/// </summary>
			public NativeHook.UninstallCallback Uninstall;
		}

		[UnmanagedFunctionPointer(CallingConvention.ThisCall)]
		private delegate void InstallCallback(IntPtr p0);

		[UnmanagedFunctionPointer(CallingConvention.ThisCall)]
		private delegate void UninstallCallback(IntPtr p0);

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private IntPtr handle;

		private NativeHook.HookTable hookTable;

		/// <summary>
		/// Keyed by vtable address, so all objects sharing a vtable reuse one HookTable; access is
		/// guarded by locking the dictionary itself.
		/// </summary>
		private static IDictionary<IntPtr, NativeHook.HookTable> hookTables;

		public IntPtr Handle
		{
			get
			{
				return this.handle;
			}
			private set
			{
				this.handle = value;
			}
		}

		public NativeHook(IntPtr pointer)
		{
			this.Handle = pointer;
			this.hookTable = NativeHook.GetHookTable(pointer);
			// Install runs before the constructor returns; if it throws, no instance exists on
			// which Uninstall could later be called.
			this.hookTable.Install(pointer);
			StaticInstanceHolder509.Invoke();
		}

		public void Dispose()
		{
			// Handle is zeroed after Uninstall, so a second Dispose call does nothing.
			if (this.Handle != IntPtr.Zero)
			{
				this.hookTable.Uninstall(this.Handle);
				this.Handle = IntPtr.Zero;
				InstanceHolder00310.Invoke();
			}
		}

		private static NativeHook.HookTable GetHookTable(IntPtr pointer)
		{
			// The object's first pointer-sized field is read as its vtable address, so pointer
			// must reference a live object.
			IntPtr vtable = Marshal.ReadIntPtr(pointer);
			lock (NativeHook.hookTables)
			{
				NativeHook.HookTable table;
				if (NativeHook.hookTables.TryGetValue(vtable, out table))
				{
					return table;
				}
				table = new NativeHook.HookTable();
				table.Install = (NativeHook.InstallCallback)Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(vtable), typeof(NativeHook.InstallCallback));
				// Slot 1 lies one pointer width after slot 0, for example at offset 8 in a 64-bit
				// process.
				table.Uninstall = (NativeHook.UninstallCallback)Marshal.GetDelegateForFunctionPointer(Marshal.ReadIntPtr(vtable, IntPtr.Size), typeof(NativeHook.UninstallCallback));
				NativeHook.hookTables[vtable] = table;
				return table;
			}
		}

		static NativeHook()
		{
			NativeHook.hookTables = new Dictionary<IntPtr, NativeHook.HookTable>();
		}
	}

	internal sealed class LibraryLoader : ISession, IDisposable
	{
		private delegate IntPtr LibraryFactory();

		private IntPtr module;

		private LibraryLoader.LibraryFactory factory;

		private string path;

		[DllImport("kernel32.dll", EntryPoint = "LoadLibrary", SetLastError = true)]
		private static extern IntPtr LoadLibrary(string path);

		[DllImport("kernel32.dll", EntryPoint = "FreeLibrary", SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool FreeLibrary(IntPtr p0);

		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", SetLastError = true)]
		private static extern IntPtr GetProcAddress(IntPtr p0, string p1);

		public IStorageProvider Instance
		{
			get
			{
				// Each read calls the native factory again, so every access wraps a fresh pointer.
				IntPtr pointer = this.factory();
				return DelegateProxyFactory.GetNativeFunction<IStorageProvider>(pointer);
			}
		}

		public LibraryLoader(string path)
		{
			this.module = IntPtr.Zero;
			this.path = path;
			// On failure the error message includes Marshal.GetLastWin32Error, whose value
			// SetLastError = true keeps available.
			this.module = LibraryLoader.LoadLibrary(path);
			if (this.module == IntPtr.Zero)
			{
				throw StaticInstanceHolder322.Invoke(string.Format(StringResourceDecoder.Decrypt("Alfr0bUGeWKQyFEtaW5dCP2nZ8pKNDkSXcYDL1jL8ZHO3Ty54xuDSSx8mLLDwh7zi8QA20Bk44hi7gPAjYOsppw==", 62332), (object)Marshal.GetLastWin32Error()));
			}
			IntPtr export = LibraryLoader.GetProcAddress(this.module, StringResourceDecoder.Decrypt("rßí2!§æÎTîóGB¨ºÞÚ¿¤ì'ßk£·WÔ", 60567));
			if (export == IntPtr.Zero)
			{
				throw StaticInstanceHolder322.Invoke(string.Format(StringResourceDecoder.Decrypt("ACSxFPQZiJfqfywfqEpKX81bqloHxg7UIXD5alTRDR3siLM1kZH5x8maHTvna0cf0HA8OLnk1S3LmA1fNCEabObJlLuwB8FyfcxQjrPOnelY1dB3wFiwzX86CvkpzQ==", 60345), (object)Marshal.GetLastWin32Error()));
			}
			this.factory = (LibraryLoader.LibraryFactory)Marshal.GetDelegateForFunctionPointer(export, typeof(LibraryLoader.LibraryFactory));
		}

		public void Dispose()
		{
			try
			{
				if (this.module != IntPtr.Zero)
				{
					bool freed = true;
					int count = 0;
					// Calls FreeLibrary until it returns false or 10000 calls are made, lowering
					// the module's load count repeatedly rather than once.
					while (count < 10000 & freed)
					{
						freed = LibraryLoader.FreeLibrary(this.module);
						count++;
					}
					StaticInstanceHolder323.Invoke(this.path);
					this.module = IntPtr.Zero;
				}
			}
			catch
			{
			}
		}
	}
}
