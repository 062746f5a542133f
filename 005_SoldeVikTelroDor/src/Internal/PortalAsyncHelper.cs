/*
 * Wraps ArcGIS Pro portal and map calls: reading the signed-on user and organization name of the
 * active portal, searching portal items into PortalItemInfo records, building an extent-limited
 * query URL for an item, adding an item to the active map as a feature layer, and reading the view
 * extent in WGS84. Portal sign-on and layer creation run inside QueuedTask.Run on the Pro worker
 * thread. GetPortalInfoAsync signs in through CheckPortal before reading portal info.
 * FetchRemoteTextAsync reads the item's spatial reference over HTTP through runtime-bound member
 * access and falls back to WGS84.
 */
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Core.Portal;
using ArcGIS.Desktop.Framework.Dialogs;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Mapping;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;


namespace SoldeVik.TelroDor.Internal
{
	/// <summary>
	/// Auxiliary class of common methods
	/// </summary>
	internal static class PortalAsyncHelper
	{
		/// <summary>
		/// Gets the user name signed on to the active portal
		/// </summary>
		/// <returns></returns>
		public static async Task<string> GetPortalNameAsync()
		{
			ArcGISPortal portal = ArcGISPortalManager.Current.GetActivePortal();
			if (portal == null)
			{
				return null;
			}

			// No sign-in is attempted here, unlike GetPortalInfoAsync; the name is read on the
			// worker thread.
			string getPath = await QueuedTask.Run<string>(() => portal.GetSignOnUsername(), TaskCreationOptions.None);

			return getPath;

		}

		public static async Task<string> GetPortalInfoAsync()
		{
			ArcGISPortal portal = ArcGISPortalManager.Current.GetActivePortal();
			if (portal == null)
			{
				return null;
			}

			// A failed sign-in also yields null, so callers cannot tell it apart from having no
			// active portal.
			if (!await CheckPortal(portal))
			{
				return null;
			}

			PortalInfo info = await portal.GetPortalInfoAsync();

			return info.OrganizationName;
		}

		/// <summary>
		/// A portal that is already signed on returns true without prompting; otherwise SignIn is
		/// attempted and its success flag becomes the result.
		/// </summary>
		private static  Task<bool> CheckPortal(ArcGISPortal portal)
		{
			return QueuedTask.Run<bool>(() =>
			{
				if (portal.IsSignedOn())
				{
					return true;
				}
				return portal.SignIn().success;
			}, TaskCreationOptions.None);
		}


		public static async Task<PortalItemInfo[]> SearchPortalItemsAsync
		(string key, string format, IEnvelope extent = null, string sortField = "", string sortOrder = "",  int start = 0, int num = 100)
		{
			Envelope envelope = null;
			if (extent != null)
			{
				envelope = EnvelopeExtractor.Unwrap<Envelope>(extent);
			}

			PortalItem[] pItems = await PortalSearch.SearchAsync(key, envelope, sortField, sortOrder, start, num);

			List<PortalItemInfo> items = new List<PortalItemInfo>();
			for (int i = 0; i < pItems.Length; i++)
			{
				PortalItem portalItem = pItems[i];
				// An empty or null Title falls back to Name; if Name is also null, Caption becomes
				// empty.
				string title = string.IsNullOrEmpty(portalItem.Title) ? portalItem.Name : portalItem.Title;
				// IsHosted is true only for Organization access, and an item without an extent
				// gets 0 for all four bounds. Tags holds a deferred LINQ projection, so nulls are
				// replaced each time it is enumerated.
				items.Add(new PortalItemInfo(portalItem.ID)
				{
					Caption = title ?? string.Empty,
					IsHosted = (portalItem.Access == PortalAccess.Organization),
					Summary = portalItem.Summary?.Trim() ?? "",
					Description = portalItem.Description?.Trim() ?? "",
					Tags = portalItem.Tags.Select(n => n ?? string.Empty),
					ItemType = (int)portalItem.ItemType,
					Url = portalItem.Url,
					XMin = portalItem.Extent?.XMin ?? 0,
					XMax = portalItem.Extent?.XMax ?? 0,
					YMin = portalItem.Extent?.YMin ?? 0,
					YMax = portalItem.Extent?.YMax ?? 0
				});
			}

			return items.ToArray();
		}



		/// <summary>
		/// Reads the coordinate system of a portal item and builds a query address limited to the current map extent in that coordinate system
		/// </summary>
		/// <param name="itemId">Portal item</param>
		/// <param name="code"></param>
		/// <returns></returns>
		public static  async Task<string> FetchRemoteTextAsync(string itemId, int code)
		{
			// Without an active view or extent there is nothing to bound the query, so null is
			// returned.
			MapView mapView = MapView.Active;
			if (mapView == null)
			{
				return null;
			}

			Envelope extent = mapView.Extent;
			if (extent == null)
			{
				return null;
			}

			ArcGISPortal portal = ArcGISPortalManager.Current.GetActivePortal();
			Uri portalUri = portal.PortalUri;
			// wkid stays 0 if the request, parsing or conversion throws, because the catch below
			// swallows the exception; WGS84 is then used.
			int wkid = 0;
			try
			{
				UriBuilder dataUri = new UriBuilder(portalUri);
				dataUri.Path = string.Concat("", itemId, "");
				EsriHttpClient client = new EsriHttpClient();
				string url = dataUri.Uri.ToString();
				EsriHttpResponseMessage response = await client.GetAsync(url);
				string text = await response.Content.ReadAsStringAsync();
				object json = JsonHelper.Deserialize(text);
				// The parsed JSON is read through runtime binding, so a missing member throws a
				// binder exception that the catch absorbs. A null first node leaves wkidValue
				// null.
				object spatialReferenceNode = GetDynamicMember(json, "");
				object wkidValue = spatialReferenceNode == null ? null : GetDynamicMember(spatialReferenceNode, "");
				wkid = InvokeConvertToInt("", wkidValue);
			}
			catch
			{
			}

			SpatialReference spatialReference = SpatialReferences.WGS84;
			if (wkid != 0)
			{
				spatialReference = SpatialReferenceBuilder.CreateSpatialReference(wkid);
			}

			// The view extent is projected into the item's coordinate system so the bounds match
			// the data being queried.
			Envelope projected = GeometryExtensions.ProjectTo<Envelope>(extent, spatialReference);
			// Invariant culture keeps the decimal point fixed, so 1234.5 is written as "1234.5"
			// even where the locale would give "1234,5".
			string yMax = projected.YMax.ToString(CultureInfo.InvariantCulture);
			string xMax = projected.XMax.ToString(CultureInfo.InvariantCulture);
			string yMin = projected.YMin.ToString(CultureInfo.InvariantCulture);
			string xMin = projected.XMin.ToString(CultureInfo.InvariantCulture);

			// Code 88 and the listed codes each produce a query URL from the same bounds; any
			// other code returns null.
			if (code == 88)
			{
				return BuildQueryUrl(portalUri, "", itemId, yMax, yMin, xMax, xMin);
			}

			if (code == 32 || code == 18 || code == 47 || code == 16 || code == 41 || code == 39 || code == 85 || code == 86 || code == 87)
			{
				return BuildQueryUrl(portalUri, "", itemId, yMax, yMin, xMax, xMin);
			}

			return null;
		}

		private static string BuildQueryUrl(Uri portalUri, string prefix, string itemId, string first, string second, string third, string fourth)
		{
			UriBuilder queryUri = new UriBuilder(portalUri);
			queryUri.Path = "";
			// The parts are joined in the order given: prefix, itemId, then the four bounds with
			// literal separators. FetchRemoteTextAsync passes them as yMax, yMin, xMax, xMin.
			queryUri.Query = string.Concat(new string[] { prefix, itemId, "", first, "", second, "", third, "", fourth });
			return queryUri.Uri.ToString();
		}

		private static object GetDynamicMember(object target, string memberName)
		{
			// Builds a runtime-binder call site that reads the named member from target, the same
			// lookup a dynamic member access performs. Failure throws at the Target call.
			CallSite<Func<CallSite, object, object>> site = CallSite<Func<CallSite, object, object>>.Create(
				Binder.GetMember(CSharpBinderFlags.None, memberName, typeof(PortalAsyncHelper),
					new CSharpArgumentInfo[] { CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null) }));
			return site.Target(site, target);
		}

		private static int InvokeConvertToInt(string methodName, object value)
		{
			// Binds a static call on System.Convert, named by methodName, with value as its
			// argument. A second site then converts the result to int, so a non-numeric result
			// throws instead of returning 0.
			CallSite<Func<CallSite, Type, object, object>> invokeSite = CallSite<Func<CallSite, Type, object, object>>.Create(
				Binder.InvokeMember(CSharpBinderFlags.None, methodName, null, typeof(PortalAsyncHelper),
					new CSharpArgumentInfo[]
					{
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.UseCompileTimeType | CSharpArgumentInfoFlags.IsStaticType, null),
						CSharpArgumentInfo.Create(CSharpArgumentInfoFlags.None, null)
					}));
			CallSite<Func<CallSite, object, int>> convertSite = CallSite<Func<CallSite, object, int>>.Create(
				Binder.Convert(CSharpBinderFlags.None, typeof(int), typeof(PortalAsyncHelper)));
			return convertSite.Target(convertSite, invokeSite.Target(invokeSite, typeof(Convert), value));
		}

		public static async Task AddLayerAsync(string itemId)
		{
			try
			{
				Map map = MapView.Active?.Map;
				if (map == null)
				{
					return;
				}

				// The progressor is passed to QueuedTask.Run so the dialog reflects the worker
				// task while the layer is created.
				using (ProgressDialog progressDialog = new ProgressDialog("", "", false))
				using (CancelableProgressorSource progressorSource = new CancelableProgressorSource(progressDialog))
				{
					CancelableProgressor progressor = progressorSource.Progressor;
					using (new ProgressTracker(progressor))
					{
						await QueuedTask.Run(delegate ()
						{
							Item item = ItemFactory.Instance.Create(itemId, ItemFactory.ItemType.PortalItem);
							LayerCreationParams creation = new LayerCreationParams(item)
							{
								IsVisible = true,
								MapMemberPosition = MapMemberPosition.AutoArrange
							};

							// An item that cannot become a layer is skipped without any message.
							if (LayerFactory.Instance.CanCreateLayerFrom(item))
							{
								LayerFactory.Instance.CreateLayer<FeatureLayer>(creation, map);
							}
						}, progressor, TaskCreationOptions.None);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure, including item creation, is logged and reported to the user rather
				// than passed to the caller.
				SingletonHolder0384.LogError(ex, "");
				MessageBox.Show("");
			}
		}



		/// <summary>
		/// Getting extents on map view to use in query to portal
		/// </summary>
		/// <returns></returns>
		public static IEnvelope GetActiveViewExtent()
		{
			MapView activeMapView = MapView.Active;
			if (activeMapView != null)
			{
				// Project returns a Geometry, so its Extent is taken to get an envelope in WGS84
				// before it is wrapped.
				return EnvelopeJsonSerializer.FromEnvelope(GeometryEngine.Instance.Project(activeMapView.Extent, SpatialReferences.WGS84).Extent);
			}
			return null;
		}
	}
}
