/*
 * Builds the "ArcGIS Pro" part of an error report as a tree of ReportItem nodes, each with a name,
 * optional data text and child elements. Build calls six helpers, each reading one static info
 * source into one section, and returns them in a fixed order as an already completed task. List
 * sections set data to "None" when their source is empty and to null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SoldeVik.TelroDor.ArcGISPro;
using SoldeVik.TelroDor.Internal;

namespace SoldeVik.TelroDor.UI.ErrorReporting;

public class ArcGISInfoBuilder : IReportPartBuilder
{
	public Task<ReportItem> Build()
	{
		var result = new ReportItem { name = "ArcGIS Pro" };

		var sections = new[] { AddInInfo(), GdbDrivers(), ArcGISProInstalledProducts(), ArcGISProAddInAssemblies(), ArcGISProLatestDeviations(), ProjectItems() };
		result.element = sections;

		return Task.FromResult(result);
	}

	private ReportItem AddInInfo()
	{
		// Null folder values show as "Unknown"; the returned node has no name of its own, only the
		// folder children.
		var folders = ManifestInfo.Folders.Select(v => new ReportItem { name = v.Key, data = v.Value ?? "Unknown" }).ToArray();
		var manifest = new ReportItem { element = folders };
		return manifest;
	}

	private ReportItem GdbDrivers()
	{
		// Select is deferred, so the driver children are produced from the dictionary only when
		// this element is enumerated.
		var drivers = GdbDriverInfo.Drivers.Select(d => new ReportItem { name = d.Key, data = d.Value });

		var geodatabaseDrivers = new ReportItem() { name = "Geodatabase Drivers", element = drivers };
        return geodatabaseDrivers;
	}

	private ReportItem ArcGISProInstalledProducts()
	{
		var installed = IsArcGISProInstalledInfo.InstalledProducts;
		var products = new ReportItem
		{
			name = "Installed Products",
			data = installed.Any() ? null : "None",
			element = installed.Select(p => new ReportItem { name = p }),
		};
		return products;
	}

    private ReportItem ArcGISProLatestDeviations()
    {
        var history = VersioningInfo.LatestHistory;
        var latestDeviations = new ReportItem
        {
            name = "Installed Product Since Settings Import",
            data = history.Any() ? null : "None",
            element = history.Select(h => new ReportItem { name = h }),
        };
		return latestDeviations;
    }

	private ReportItem ArcGISProAddInAssemblies()
    {
        var entries = AddInAssemblyInfo.Assemblies;
        // Both levels use the same "None" rule, so an assembly entry whose list is empty shows
        // "None" under its own name.
        var assemblies = new ReportItem
		{
			name = "AddIn Assemblies",
			data = entries.Any() ? null : "None",
			element = entries
				.Select(kvp => new ReportItem
				{
					name = kvp.Key,
					data = kvp.Value.Any() ? null : "None",
					element = kvp.Value.Select(v => new ReportItem { name = v }),
				}),
		};
		return assemblies;
    }

	private ReportItem ProjectItems()
	{
		var items = new List<ReportItem>();

		foreach (var item in ProjectInfo.Items)
		{
			// Null strings become "" and flags become "Yes" or "No", so each project item has
			// these six children in this order.
			var properties = new[]
			{
				new ReportItem { name = "Valid", data = item.IsValid ? "Yes" : "No" },
				new ReportItem { name = "Path", data = item.Path ?? "" },
				new ReportItem { name = "Type", data = item.Type ?? "" },
				new ReportItem { name = "Version", data = item.Version ?? "" },
				new ReportItem { name = "Read Only", data = item.IsReadOnly ? "Yes" : "No" },
				new ReportItem { name = "Default", data = item.IsDefault ? "Yes" : "No" },
			};

			items.Add(new ReportItem { name = item.Name, element = properties });
		}

		var projectItems = new ReportItem { name = "Project Items", element = items };
		return projectItems;
	}
}
