using System;

namespace SoldeVik.TelroDor.Internal;

public sealed class HandleLease : IDisposable
{
	private IStorage storage;

	internal HandleLease(IStorage handle)
	{
		storage = handle;
	}

	public object this[int id]
	{
		get
		{
			return StaticInstanceHolder184.cqju(StaticInstanceHolder183.cqjs(this), id);
		}
	}

	internal IStorage Handle => storage;

	public void Dispose()
	{
		StaticInstanceHolder147.cqgy((NativeHook)(object)storage);
	}
}
