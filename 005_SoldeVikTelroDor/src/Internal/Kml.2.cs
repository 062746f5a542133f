using System;
using System.Collections.Generic;
using SoldeVik.KML;

namespace SoldeVik.TelroDor.Internal
{
	internal interface IKmlDocument
	{
		IKmlContainer Content { get; }
		IReadOnlyList<KmlFeature> Placemarks { get; }
		void AddPlacemark(KmlFeature placemark);
	}

	internal interface IKmlSource : IDisposable
	{
		string KmlPath { get; }
		string ArchivePath { get; }
	}

	internal enum KmlGeometryKind
	{
		Point = 0,
		Line = 1,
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
		IReadOnlyList<KmlFeature> Placemarks2 { get; }
		void AddPlacemark(KmlFeature placemark);
		void AddPlacemarks(IEnumerable<KmlFeature> placemarks);
	}
}
