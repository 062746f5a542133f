/*
 * Declares only contracts and an enum, with no behavior: a KML document and container that list
 * features and accept placemarks, a disposable source with a path and file name, altitude and
 * visibility settings.
 */
using System;
using System.Collections.Generic;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
	internal interface IKmlDocument
	{
		IKmlContainer Content { get; }
		IReadOnlyList<KmlFeature> Features { get; }
		void AddPlacemark(KmlFeature placemark);
	}

	internal interface IKmlSource : IDisposable
	{
		string KmlPath { get; }
		string FileName { get; }
	}

	internal enum KmlGeometryKind
	{
		/// <summary>
		/// KML has value 0, so it is the enum's default value.
		/// </summary>
		KML = 0,
		KMZ = 1,
	}

	internal interface IAltitudeSettings
	{
		bool IsExtruded { get; set; }
		AltitudeMode AltitudeMode { get; set; }
	}

	internal interface IVisibilityState
	{
		bool IsVisible { get; }
	}

	internal interface IKmlContainer
	{
		string Path { get; }
		IReadOnlyList<KmlFeature> Features { get; }
		void AddPlacemark(KmlFeature placemark);
		void AddPlacemarks(IEnumerable<KmlFeature> placemarks);
	}
}
