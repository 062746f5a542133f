using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace SoldeVik.TelroDor.Internal;

internal sealed class CachedResource : EncryptedBlob
{
	internal sealed class ItemEnumerator : IEnumerable<ResourceSession>, IEnumerable, IEnumerator<ResourceSession>, IEnumerator, IDisposable
	{
		private int state;

		private ResourceSession current;

		private int initialThreadId;

		public CachedResource Owner;

		private RecordCursor cursor;

		private int index;

		private NativeHandle handle;

		private ResourceSession item;

		[DebuggerHidden]
		public ItemEnumerator(int initialState)
		{
			state = initialState;
			initialThreadId = ThreadIdProvider.ebo();
		}

		[DebuggerHidden]
		void IDisposable.Dispose()
		{
		}

		bool IEnumerator.MoveNext()
		{
			switch (state)
			{
			case 0:
				state = -1;
				ErrorReporter.eew(StringDecryptor.DecryptString("", 57424));
				cursor = Opener.enu(StoreContext.Handle, IdentityProvider.eng(Owner));
				ErrorReporter.eew(StringDecryptor.DecryptString("", 57731));
				index = 0;
				handle = Finder.enw(cursor);
				break;
			case 1:
				state = -1;
				item = null;
				handle = Finder.enw(cursor);
				break;
			default:
				return false;
			}
			while (handle != null)
			{
				ErrorReporter.eew(StringDecryptor.DecryptString("", 60110));
				item = Loader.eno(handle, Owner, LoadMode.Append);
				ErrorReporter.eew(StringDecryptor.DecryptString("", 58794));
				Writer.ens(item, ProviderHelper.ene(Owner), IdentityProvider.eng(Owner), Tracer.enq(Owner));
				ErrorReporter.eew(StringDecryptor.DecryptString("", 58788));
				if (Unwrapper.eoa(Extractor.eny(item)))
				{
					ErrorReporter.eew(StringDecryptor.DecryptString("", 61310));
					int position = index;
					index++;
					Iterator.eoc(item, (position == 0) ? LoadMode.Replace : LoadMode.Append);
					current = item;
					state = 1;
					return true;
				}
				item = null;
				handle = Finder.enw(cursor);
			}
			handle = null;
			ErrorReporter.eew(StringDecryptor.DecryptString("", 58638));
			return false;
		}

		ResourceSession IEnumerator<ResourceSession>.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		void IEnumerator.Reset()
		{
			throw ResetErrorFactory.ebq();
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return current;
			}
		}

		[DebuggerHidden]
		IEnumerator<ResourceSession> IEnumerable<ResourceSession>.GetEnumerator()
		{
			ItemEnumerator enumerator;
			if (state == -2 && initialThreadId == ThreadIdProvider.ebo())
			{
				state = 0;
				enumerator = this;
			}
			else
			{
				enumerator = EnumeratorFactory.enk(0);
				enumerator.Owner = Owner;
			}
			return enumerator;
		}

		[DebuggerHidden]
		IEnumerator IEnumerable.GetEnumerator()
		{
			return EnumerableAdapter.eoe(this);
		}
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] payload;

	public byte[] Payload
	{
		get
		{
			return payload;
		}
		internal set
		{
			payload = value;
		}
	}

	public CachedResource(string id, byte[] data, byte[] payload)
		: base(id, data)
	{
		ConnectionBinder.emw(this, payload);
	}

	public PageSourceScope Context
	{
		get
		{
			PageSourceScope context = Serializer.enc(Resolver.ena(StoreContext.Handle, Identifier.emy(this)));
			Binder.eni(Encryptor.Convert(context), ProviderHelper.ene(this), IdentityProvider.eng(this));
			return context;
		}
	}

	public IEnumerable<ResourceSession> Items
	{
		get
		{
			ItemEnumerator enumerator = EnumeratorFactory.enk(-2);
			enumerator.Owner = this;
			return enumerator;
		}
	}

	[DebuggerHidden]
	public ResourceSession Fetch(byte[] data)
	{
		ResourceSession result;
		try
		{
			NativeHandle nativeHandle = Reader.enm(StoreContext.Handle, data);
			ResourceSession session = Loader.eno(nativeHandle, this, LoadMode.Append);
			Writer.ens(session, ProviderHelper.ene(this), IdentityProvider.eng(this), Tracer.enq(this));
			result = session;
		}
		catch
		{
			result = null;
		}
		return result;
	}
}
