 /*
  * Base classes for proxies that wrap an origin object; disposal is routed through explicit
  * IDisposable to the virtual OnDispose, and Initialize defaults to an already finished task.
  */
 using System;
using System.Threading.Tasks;
using SoldeVik.Common;

namespace SoldeVik.TelroDor.Objects
{
	internal abstract class ProxyBase : IDisposable
	{
		void IDisposable.Dispose()
		{
			this.OnDispose();
		}

		protected virtual void OnDispose()
		{
		}

		protected virtual Task Initialize()
		{
			return true.AsTask();
		}
	}

	internal abstract class ProxyBase<TAgpObject> : ProxyBase, IProxy<TAgpObject>, IProxy
	{
		private readonly TAgpObject _origin;

		protected ProxyBase(TAgpObject origin)
		{
			this._origin = origin;
		}

		/// <summary>
		/// Origin is reachable only through the explicit interface, so callers must cast to
		/// IProxy&lt;TAgpObject&gt;.
		/// </summary>
		TAgpObject IProxy<TAgpObject>.Origin => _origin;
	}
}
