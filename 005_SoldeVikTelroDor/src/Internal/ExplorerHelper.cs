/*
 * Brings a shell window that already shows a given path to the foreground, or starts a new process
 * for that path and then waits in the background for its window to appear. RevealInExplorer asks
 * FindExplorerWindow for a window handle, and StartWindowWatcher polls the same lookup after a
 * launch. FindExplorerWindow walks a COM collection through late-bound calls and returns a handle
 * read from the first entry whose nested location string equals the path, or 0. The late-bound
 * call sites are built on first use and kept in static fields of CallSiteCache, so later lookups
 * reuse them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using ArcGIS.Core.Events;
using ArcGIS.Desktop.Core.Events;
using ArcGIS.Desktop.Framework.Events;
using Microsoft.CSharp.RuntimeBinder;
using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

namespace SoldeVik.TelroDor.Internal;

/// <summary>
/// Every member is static, and the only state kept between calls is the call-site cache.
/// </summary>
internal static class ExplorerHelper
{
	private const string ExplorerFileName = "explorer.exe";

	/// <summary>
	/// Native call used to raise a window found by FindExplorerWindow; its integer result is
	/// ignored everywhere in this class.
	/// </summary>
	[DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
	private static extern int SetForegroundWindow(int windowHandle);

	/// <summary>
	/// Focuses an existing window for path when one is found; otherwise launches a process and
	/// hands the wait for its window to a background task.
	/// </summary>
	public static void RevealInExplorer(string path)
	{
		// A null or empty path does nothing, so no process is ever started without a target.
		if (string.IsNullOrEmpty(path))
		{
			return;
		}
		// FindExplorerWindow returns 0 both when nothing matches and when the lookup throws, so
		// only a positive value counts as a found window.
		int windowHandle = FindExplorerWindow(path);
		if (windowHandle > 0)
		{
			SetForegroundWindow(windowHandle);
			return;
		}
		ProcessStartInfo processStartInfo = new ProcessStartInfo();
		processStartInfo.FileName = StringResourceDecoder.Decrypt("", 57955);
		// The path is wrapped between two decoded strings with no escaping, so its characters
		// reach the started process exactly as given.
		processStartInfo.Arguments = string.Concat(StringResourceDecoder.Decrypt("", 58488), path, StringResourceDecoder.Decrypt("", 63347));
		processStartInfo.UseShellExecute = true;
		Process.Start(processStartInfo);
		// The new window usually does not exist yet when Process.Start returns, so it is focused
		// later by polling rather than here.
		StartWindowWatcher(path);
	}

	/// <summary>
	/// Runs on a thread-pool task and returns at once; the caller never waits for the window
	/// search.
	/// </summary>
	private static void StartWindowWatcher(string path)
	{
		Task.Run(() =>
		{
			// Set by either closing handler so the polling loop can stop early while the project
			// or application shuts down.
			bool isClosing = false;
			// Both subscriptions are made before polling starts and are removed in the finally
			// block on every exit path, including an early return or an exception.
			SubscriptionToken projectClosingToken = ProjectClosingEvent.Subscribe(args =>
			{
				isClosing = true;
				return Task.CompletedTask;
			}, false);
			SubscriptionToken applicationClosingToken = ApplicationClosingEvent.Subscribe(args =>
			{
				isClosing = true;
				return Task.CompletedTask;
			}, false);
			try
			{
				// At most 10 lookups with a 1000 ms sleep after each miss, so a window that never
				// appears is given up on after about 10 seconds.
				for (int attempt = 0; attempt < 10; attempt++)
				{
					// The lookup runs before the closing flag is checked, so a window found in the
					// same round as a close request is still focused.
					int windowHandle = FindExplorerWindow(path);
					if (windowHandle > 0)
					{
						SetForegroundWindow(windowHandle);
						return;
					}
					if (isClosing)
					{
						return;
					}
					// Blocks only the pool thread running this task, not the caller of
					// RevealInExplorer.
					Thread.Sleep(1000);
				}
			}
			catch
			{
			}
			finally
			{
				// Unsubscribing here keeps the closing handlers from outliving the watcher,
				// whether it found the window, timed out or failed.
				ProjectClosingEvent.Unsubscribe(projectClosingToken);
				ApplicationClosingEvent.Unsubscribe(applicationClosingToken);
			}
		});
	}

	/// <summary>
	/// Returns the integer read from the first matching collection entry, or 0 when nothing matches
	/// or any step throws, since the empty catch swallows every exception.
	/// </summary>
	private static int FindExplorerWindow(string path)
	{
		object shell = null;
		try
		{
			// The COM type comes from a decoded ProgID; if it cannot be resolved or created, the
			// exception is caught and the result is 0.
			shell = Activator.CreateInstance(Type.GetTypeFromProgID(StringResourceDecoder.Decrypt("", 60297)));
			if (CallSiteCache.InvokeSite == null)
			{
				// Each call site is built once on first use and cached, and the collection object
				// comes from invoking a method named by a decoded string on the shell object.
				CallSiteCache.InvokeSite = CallSite<Func<CallSite, object, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.None, StringResourceDecoder.Decrypt("", 59316), null, typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			}
			object windows = CallSiteCache.InvokeSite.Target(CallSiteCache.InvokeSite, shell);
			int index = 0;
			// The count is read again from the collection on every pass, so the bound is
			// re-evaluated if entries come or go during the scan.
			while (true)
			{
				if (CallSiteCache.IsTrueSite == null)
				{
					CallSiteCache.IsTrueSite = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
				}
				if (CallSiteCache.LessThanSite == null)
				{
					CallSiteCache.LessThanSite = CallSite<Func<CallSite, int, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.LessThan, typeof(ExplorerHelper), new CSharpArgumentInfo[2]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
					}));
				}
				if (CallSiteCache.GetItemSite == null)
				{
					CallSiteCache.GetItemSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringResourceDecoder.Decrypt("", 59294), typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
				}
				object windowCount = CallSiteCache.GetItemSite.Target(CallSiteCache.GetItemSite, windows);
				// The int index is compared with the late-bound count; for example, with a count
				// of 3, indexes 0, 1 and 2 are visited, and the loop breaks at 3.
				if (!CallSiteCache.IsTrueSite.Target(CallSiteCache.IsTrueSite, CallSiteCache.LessThanSite.Target(CallSiteCache.LessThanSite, index, windowCount)))
				{
					break;
				}
				if (CallSiteCache.IntIndexSite == null)
				{
					CallSiteCache.IntIndexSite = CallSite<Func<CallSite, object, int, object>>.Create(Binder.GetIndex(CSharpBinderFlags.None, typeof(ExplorerHelper), new CSharpArgumentInfo[2]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
					}));
				}
				if (CallSiteCache.GetItemIndexSite == null)
				{
					CallSiteCache.GetItemIndexSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.ResultIndexed, StringResourceDecoder.Decrypt("", 58557), typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
				}
				// The entry is fetched by reading an indexed member of the collection and then
				// applying the integer index to it.
				object window = CallSiteCache.IntIndexSite.Target(CallSiteCache.IntIndexSite, CallSiteCache.GetItemIndexSite.Target(CallSiteCache.GetItemIndexSite, windows), index);
				if (CallSiteCache.IsTrueResultSite == null)
				{
					CallSiteCache.IsTrueResultSite = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
				}
				if (CallSiteCache.NotEqualSite == null)
				{
					CallSiteCache.NotEqualSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.NotEqual, typeof(ExplorerHelper), new CSharpArgumentInfo[2]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.Constant, null)
					}));
				}
				// The null test is late-bound, so its result is an object that the following
				// IsFalse and And sites turn into a short-circuit condition.
				object notNull = CallSiteCache.NotEqualSite.Target(CallSiteCache.NotEqualSite, window, null);
				if (CallSiteCache.IsFalseSite == null)
				{
					CallSiteCache.IsFalseSite = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsFalse, typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
				}
				object isExplorerWindow;
				// When the entry is null, the name test is skipped entirely, so no member is read
				// from a null entry.
				if (!CallSiteCache.IsFalseSite.Target(CallSiteCache.IsFalseSite, notNull))
				{
					if (CallSiteCache.AndSite == null)
					{
						CallSiteCache.AndSite = CallSite<Func<CallSite, object, bool, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.BinaryOperationLogical, ExpressionType.And, typeof(ExplorerHelper), new CSharpArgumentInfo[2]
						{
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
							CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType, null)
						}));
					}
					if (CallSiteCache.ConvertToStringSite == null)
					{
						CallSiteCache.ConvertToStringSite = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.ConvertExplicit, typeof(string), typeof(ExplorerHelper)));
					}
					if (CallSiteCache.GetMemberSite == null)
					{
						CallSiteCache.GetMemberSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringResourceDecoder.Decrypt("", 57724), typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
					}
					string applicationName = CallSiteCache.ConvertToStringSite.Target(CallSiteCache.ConvertToStringSite, CallSiteCache.GetMemberSite.Target(CallSiteCache.GetMemberSite, window));
					// Only the file-name part of the application value is lower-cased and
					// compared. A null application value makes ToLower throw, which ends the whole
					// search with 0.
					isExplorerWindow = CallSiteCache.AndSite.Target(CallSiteCache.AndSite, notNull, Path.GetFileName(applicationName).ToLower() == StringResourceDecoder.Decrypt("", 60376));
				}
				else
				{
					// A null entry carries its false null-test result forward as the filter
					// result.
					isExplorerWindow = notNull;
				}
				if (CallSiteCache.IsTrueResultSite.Target(CallSiteCache.IsTrueResultSite, isExplorerWindow))
				{
					if (CallSiteCache.ConvertPathSite == null)
					{
						CallSiteCache.ConvertPathSite = CallSite<Func<CallSite, object, string>>.Create(Binder.Convert(CSharpBinderFlags.ConvertExplicit, typeof(string), typeof(ExplorerHelper)));
					}
					object locationValue;
					// Three nested member reads, each guarded against null, give the entry's
					// location; a null at any level yields a null location instead of throwing.
					if (window == null)
					{
						locationValue = null;
					}
					else
					{
						if (CallSiteCache.ReadFirstSite == null)
						{
							CallSiteCache.ReadFirstSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringResourceDecoder.Decrypt("", 63327), typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
						}
						object first = CallSiteCache.ReadFirstSite.Target(CallSiteCache.ReadFirstSite, window);
						if (first == null)
						{
							locationValue = null;
						}
						else
						{
							if (CallSiteCache.ReadSecondSite == null)
							{
								CallSiteCache.ReadSecondSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringResourceDecoder.Decrypt("", 57514), typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
							}
							object second = CallSiteCache.ReadSecondSite.Target(CallSiteCache.ReadSecondSite, first);
							if (second == null)
							{
								locationValue = null;
							}
							else
							{
								if (CallSiteCache.ReadThirdSite == null)
								{
									CallSiteCache.ReadThirdSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringResourceDecoder.Decrypt("", 59467), typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
								}
								locationValue = CallSiteCache.ReadThirdSite.Target(CallSiteCache.ReadThirdSite, second);
							}
						}
					}
					// A null late-bound value converts to a null string, which the next check
					// treats as no match.
					string location = CallSiteCache.ConvertPathSite.Target(CallSiteCache.ConvertPathSite, locationValue);
					// The comparison is case-sensitive and exact, so a path such as C:\Data does
					// not match c:\data or C:\Data\ and the scan moves on.
					if (location != null && string.Equals(location, path, StringComparison.InvariantCulture))
					{
						if (CallSiteCache.ConvertIntSite == null)
						{
							CallSiteCache.ConvertIntSite = CallSite<Func<CallSite, object, int>>.Create(Binder.Convert(CSharpBinderFlags.ConvertExplicit, typeof(int), typeof(ExplorerHelper)));
						}
						if (CallSiteCache.ReadTargetSite == null)
						{
							CallSiteCache.ReadTargetSite = CallSite<Func<CallSite, object, object>>.Create(Binder.GetMember(CSharpBinderFlags.None, StringResourceDecoder.Decrypt("", 60646), typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
						}
						// The handle is a member of the matching entry converted explicitly to
						// int, and it is the value RevealInExplorer and the watcher pass to
						// SetForegroundWindow.
						return CallSiteCache.ConvertIntSite.Target(CallSiteCache.ConvertIntSite, CallSiteCache.ReadTargetSite.Target(CallSiteCache.ReadTargetSite, window));
					}
				}
				// Reached for entries that fail the filter or whose location differs from path.
				index++;
			}
		}
		catch
		{
		}
		finally
		{
			if (CallSiteCache.IsTrueFinallySite == null)
			{
				CallSiteCache.IsTrueFinallySite = CallSite<Func<CallSite, object, bool>>.Create(Binder.UnaryOperation(CSharpBinderFlags.None, ExpressionType.IsTrue, typeof(ExplorerHelper), new CSharpArgumentInfo[1] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			}
			if (CallSiteCache.NotEqualNullSite == null)
			{
				CallSiteCache.NotEqualNullSite = CallSite<Func<CallSite, object, object, object>>.Create(Binder.BinaryOperation(CSharpBinderFlags.None, ExpressionType.NotEqual, typeof(ExplorerHelper), new CSharpArgumentInfo[2]
				{
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null),
					CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.Constant, null)
				}));
			}
			// Runs on every exit from the try, including the early return of a found handle, and
			// acts only when the shell object was created.
			if (CallSiteCache.IsTrueFinallySite.Target(CallSiteCache.IsTrueFinallySite, CallSiteCache.NotEqualNullSite.Target(CallSiteCache.NotEqualNullSite, shell, null)))
			{
				if (CallSiteCache.StaticInvokeSite == null)
				{
					CallSiteCache.StaticInvokeSite = CallSite<Action<CallSite, Type, object>>.Create(Binder.InvokeMember(CSharpBinderFlags.ResultDiscarded, StringResourceDecoder.Decrypt("", 58888), null, typeof(ExplorerHelper), new CSharpArgumentInfo[2]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
					}));
				}
				// Calls a static Marshal method, named by a decoded string, with the shell object
				// as its argument; its result is discarded.
				CallSiteCache.StaticInvokeSite.Target(CallSiteCache.StaticInvokeSite, typeof(Marshal), shell);
			}
		}
		// Reached after the scan finishes without a match or after any caught exception.
		return 0;
	}

	/// <summary>
	/// Holds one lazily created call site per late-bound operation in FindExplorerWindow. Each
	/// field is null until its first use and is then reused by every later lookup.
	/// </summary>
	private static class CallSiteCache
	{
		/// <summary>
		/// Late-bound method call that obtains the collection from the shell object.
		/// </summary>
		public static CallSite<Func<CallSite, object, object>> InvokeSite;

		public static CallSite<Func<CallSite, object, object>> GetItemSite;

		public static CallSite<Func<CallSite, int, object, object>> LessThanSite;

		public static CallSite<Func<CallSite, object, bool>> IsTrueSite;

		public static CallSite<Func<CallSite, object, object>> GetItemIndexSite;

		public static CallSite<Func<CallSite, object, int, object>> IntIndexSite;

		public static CallSite<Func<CallSite, object, object, object>> NotEqualSite;

		public static CallSite<Func<CallSite, object, object>> GetMemberSite;

		public static CallSite<Func<CallSite, object, string>> ConvertToStringSite;

		public static CallSite<Func<CallSite, object, bool, object>> AndSite;

		public static CallSite<Func<CallSite, object, bool>> IsFalseSite;

		public static CallSite<Func<CallSite, object, bool>> IsTrueResultSite;

		public static CallSite<Func<CallSite, object, object>> ReadFirstSite;

		public static CallSite<Func<CallSite, object, object>> ReadSecondSite;

		public static CallSite<Func<CallSite, object, object>> ReadThirdSite;

		public static CallSite<Func<CallSite, object, string>> ConvertPathSite;

		/// <summary>
		/// Late-bound member read that supplies the window handle of a matching entry.
		/// </summary>
		public static CallSite<Func<CallSite, object, object>> ReadTargetSite;

		public static CallSite<Func<CallSite, object, int>> ConvertIntSite;

		public static CallSite<Func<CallSite, object, object, object>> NotEqualNullSite;

		public static CallSite<Func<CallSite, object, bool>> IsTrueFinallySite;

		public static CallSite<Action<CallSite, Type, object>> StaticInvokeSite;
	}
}
