/*
 * Wraps either an ArcGIS datastore or a feature dataset and exposes its name, normalized location,
 * spatial reference WKT and unit description as strings. Each constructor fills only one of the
 * two fields, and the getters prefer the feature dataset, falling back to the datastore where they
 * can. The getters catch any exception and return null instead of throwing. GetProperties runs on
 * the QueuedTask thread and turns the Properties pairs into a dictionary.
 */
namespace SoldeVik.TelroDor.Internal;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Framework.Threading.Tasks;

/// <summary>
/// A class that wraps an ESRI Feature dataset for convenience.
/// </summary>
internal sealed class DatasetInfo : IRecordProperties
{
    #region Private Readonly Fields
    /// <summary>
    /// Set only by the datastore constructor; it stays null when the instance wraps a feature
    /// dataset.
    /// </summary>
    private readonly Datastore datastore;
    /// <summary>
    /// Set only by the feature dataset constructor; the getters test this field to choose their
    /// source.
    /// </summary>
    private readonly FeatureDataset fgdb;
    #endregion Private Readonly Fields

    #region Public Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="DatasetInfo"/> class.
    /// </summary>
    /// <param name="ds">An ESRI datastore.</param>
    internal DatasetInfo(Datastore ds)
    {
        this.datastore = ds;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DatasetInfo"/> class.
    /// </summary>
    /// <param name="fds">An ESRI feature dataset.</param>
    internal DatasetInfo(FeatureDataset fds)
    {
        this.fgdb = fds;
    }

    #endregion Public Constructors

    #region Public Properties

    /// <summary>
    /// Gets the name.
    /// </summary>
	public string Name
    {
        get
        {
            try
            {
                if (this.fgdb is not null)
                {
                    return this.fgdb.GetName();
                }

                // For a datastore, the name is the last segment of its path, so a path ending in
                // "Roads.gdb" gives "Roads.gdb"; a null path yields null.
                return System.IO.Path.GetFileName(this.datastore?.GetDatastorePath());
            }
            catch (Exception)
            {
                // ignore
            }

            return null;
        }
    }

    /// <summary>
    /// Gets the workspace path.
    /// </summary>
    public string Location
    {
        get
        {
            try
            {
                string path;
                if (this.fgdb is not null)
                {
                    // The dataset's own path is preferred, and the datastore is consulted only
                    // when that path is null.
                    path = this.fgdb.GetPath()?.LocalPath;
                    if (path == null)
                    {
                        path = this.datastore?.GetPath()?.LocalPath;
                    }
                }
                else
                {
                    path = this.datastore?.GetPath()?.LocalPath;
                }

                if (path.HasValue())
                {
                    // Only a path that has a value is normalized; otherwise the getter falls
                    // through to null.
                    return PathUtilities.NormalizePath(path);
                }
            }
            catch (Exception)
            {
                // ignore
            }

            return null;
        }
    }

    public string SpatialReferenceWkt
    {
        get
        {
            try
            {
                // Only a feature dataset supplies a spatial reference, so an instance built from a
                // datastore gets a null WKT.
                SpatialReference sr = this.FeatureDatasetSpatialReference;
                return sr?.Wkt;
            }
            catch (Exception)
            {
                // ignore
            }

            return null;
        }
    }

    public string SpatialUnitDescription
    {
        get
        {
            string unitInfo;
            try
            {
                SpatialReference sr = this.FeatureDatasetSpatialReference;

                if (sr.IsUnknown)
                {
                    return null;
                }

                var unit = sr.Unit;

                // A named unit returns its bare name. An unnamed linear or angular unit is
                // formatted as "[name: factor]", and any other kind of unit gives an empty string.
                if (unit.Name.HasValue())
                {
                    return unit.Name;
                }
                else if (unit is LinearUnit linear)
                {
                    unitInfo = $"[{linear.Name}: {linear.ConversionFactor}]";
                }
                else
                {
                    unitInfo = unit is AngularUnit angular ? $"[{angular.Name}: {angular.ConversionFactor}]" : string.Empty;
                }
            }
            catch (Exception)
            {
                // ignore
                return null;
            }

            return unitInfo;
        }
    }

    /// <summary>
    /// Reads the spatial reference from the feature dataset's definition on each access, and
    /// returns null when no feature dataset is wrapped.
    /// </summary>
    private SpatialReference FeatureDatasetSpatialReference => this.fgdb is null ? null : this.fgdb.GetDefinition().GetSpatialReference();

    public IEnumerable<Tuple<string, string>> Properties
    {
        get
        {
            // Yields no pairs, so GetProperties always produces an empty dictionary.
            yield break;
        }
    }

    public Task<Dictionary<string, string>> GetProperties()
    {
        // Builds the dictionary on ArcGIS Pro's QueuedTask worker, where Core data calls are made,
        // and hands the caller a task.
        return QueuedTask.Run(() =>
        {
            return this.Properties.ToDictionary(a => a.Item1, a => a.Item2);
        });
    }
    #endregion Public Properties

    /// <summary>
    /// Fixed caption strings for the four displayed fields.
    /// </summary>
    internal static class DisplayLabels
    {
        public static string Name = "Name";
        public static string Location = "Location";
        public static string Alias = "Alias";
        public static string Summary = "Summary";
    }
}
