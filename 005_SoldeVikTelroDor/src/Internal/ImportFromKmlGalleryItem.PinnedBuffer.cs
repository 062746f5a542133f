/*
 * Pins one byte array at a time with a GCHandle so its address stays fixed for native use. Each
 * PinArray call frees the previous pin first, and Dispose frees the last.
 */
using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PinnedBuffer : IDisposable
{
	private GCHandle handle;

	private bool disposed;

	public IntPtr PinArray(byte[] buffer)
	{
		ReleaseHandle();
		// A null buffer still releases the earlier pin, then returns IntPtr.Zero.
		if (buffer is null)
		{
			return IntPtr.Zero;
		}

		handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
		return Marshal.UnsafeAddrOfPinnedArrayElement(buffer, 0);
	}

	private void ReleaseHandle()
	{
		if (handle.IsAllocated)
		{
			handle.Free();
		}
	}

	private void Release()
	{
		if (disposed)
		{
			return;
		}

		ReleaseHandle();
		disposed = true;
	}

	public void Dispose()
	{
		Release();
		GC.SuppressFinalize(this);
	}
}
