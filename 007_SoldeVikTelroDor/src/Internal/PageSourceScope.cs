using System;

namespace SoldeVik.TelroDor.Internal;

internal sealed class PageSourceScope : IDisposable
{
	private PageSource pageSource;

	internal PageSourceScope(PageSource source)
	{
		pageSource = source;
	}

	public object this[int id] => PropertyGetter.emo(ObjectIdentity.emm(this), id);

	internal PageSource Source => pageSource;

	public void Dispose()
	{
		Disposer.Release((HookHandle)(object)pageSource);
	}
}
