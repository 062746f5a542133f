/*
 * Scans a geodatabase's tables, feature classes and mosaic-dataset tables to record which fields
 * carry a domain, either directly or under a subtype, so that domain usage can be queried. The
 * definition list is loaded once, on first use, and a single cursor, _currentIndex, moves forward
 * one definition per SearchNext call. Search and FindNextForDomain both run on QueuedTask and
 * resume from that cursor, so a scan stopped by cancellation or by an early match picks up where
 * it left off. Each dataset with at least one domain-bearing field is cached in _foundDatasets,
 * which HasUsage and GetFoundUsages read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Framework.Threading.Tasks;

namespace SoldeVik.TelroDor.Tools.DomainManager
{
    public class DomainUsageSeeker
    {
        private readonly Geodatabase _geodatabase;
        private IReadOnlyList<TableDefinition> _tableDefinitions;
        /// <summary>
        /// This is the position of the next definition to inspect. It only ever increases, so a
        /// definition is never scanned twice.
        /// </summary>
        private int _currentIndex;
        /// <summary>
        /// Holds the unfiltered results for every scanned definition that had domain fields. The
        /// filtering methods build copies from it and leave it unchanged.
        /// </summary>
        private readonly List<Dataset> _foundDatasets = new List<Dataset>();

        public DomainUsageSeeker(Geodatabase database)
        {
            this._geodatabase = database;
        }

        /// <summary>
        /// Before EnsureDefinitions runs, _tableDefinitions is null, and the lifted comparison with
        /// a null count yields false. A new seeker therefore reports the search as not completed.
        /// </summary>
        public bool SearchCompleted => _currentIndex >= _tableDefinitions?.Count;

        /// <summary>
        /// When the scan has already finished, this returns a completed task without queuing any
        /// work. Otherwise it scans until the end of the list or until cancellation is requested; a
        /// later call continues from the cursor.
        /// </summary>
        public Task Search(IMahappCancelTracker cancelTracker) => SearchCompleted ? Task.CompletedTask : QueuedTask.Run(() =>
        {
            cancelTracker.SetMessage("Completing search");
            this.EnsureDefinitions();
            while (!SearchCompleted && !cancelTracker.IsCancelRequested)
            {
                cancelTracker.SetMessage($"Searching progress: {_currentIndex}/{_tableDefinitions.Count}");
                this.SearchNext();
            }
        });

        /// <summary>
        /// Advances the shared cursor until a scanned dataset has fields using domainName, then
        /// returns a copy that holds only those fields. The complete dataset is still cached. It
        /// returns null when the list runs out or cancellation is requested, and the next call
        /// resumes after the last match.
        /// </summary>
        public Task<Dataset> FindNextForDomain(string domainName, IMahappCancelTracker cancelTracker) =>
            QueuedTask.Run(() =>
            {
                this.EnsureDefinitions();
                while (!SearchCompleted && !cancelTracker.IsCancelRequested)
                {
                    Dataset found = FilterByDomain(this.SearchNext(), domainName);
                    if (found != null)
                    {
                        return found;
                    }
                }
                return null;
            });

        public bool? HasUsage(string domainName)
        {
            // A null result means the answer is unknown because the scan has not covered every
            // definition yet. It does not mean the domain is unused.
            if (!SearchCompleted)
            {
                return null;
            }
            foreach (Dataset dataset in _foundDatasets)
            {
                if (dataset.Fields.Any(a => a.DomainName.EqualsCI(domainName)))
                {
                    return true;
                }
                foreach (Subtype subtype in dataset.Subtypes)
                {
                    if (subtype.Fields.Any(a => a.DomainName.EqualsCI(domainName)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Works only on datasets scanned so far, so the result can be partial before
        /// SearchCompleted is true. ToList fixes the result at the time of the call.
        /// </summary>
        public IEnumerable<Dataset> GetFoundUsages(string domainName) => _foundDatasets.Select(a => FilterByDomain(a, domainName)).Where(x => x != null).ToList();

        private void EnsureDefinitions()
        {
            if (_tableDefinitions != null)
            {
                return;
            }
            IReadOnlyList<TableDefinition> definitions = _geodatabase.GetDefinitions<TableDefinition>();
            IReadOnlyList<FeatureClassDefinition> definitions2 = _geodatabase.GetDefinitions<FeatureClassDefinition>();
            IReadOnlyList<MosaicDatasetDefinition> definitions3 = _geodatabase.GetDefinitions<MosaicDatasetDefinition>();
            // The combined list sets the scan order: plain tables, then feature classes, then
            // mosaic tables. Union removes entries that are equal under default equality. The
            // cursor indexes into this list, which is never rebuilt.
            _tableDefinitions = definitions.Union(definitions2).Union(GetMosaicTableDefinitions(definitions3)).ToList();
        }

        private IEnumerable<TableDefinition> GetMosaicTableDefinitions(IEnumerable<MosaicDatasetDefinition> mosaicDefinitions)
        {
            List<TableDefinition> list = new List<TableDefinition>();
            foreach (MosaicDatasetDefinition item in mosaicDefinitions)
            {
                // A mosaic dataset that cannot be opened adds nothing. Catalog and footprint
                // tables are added when they are non-null.
                if (_geodatabase.TryOpen<MosaicDataset>(item.GetName(), out var mosaicDataset))
                {
                    Table catalog = mosaicDataset.GetCatalog();
                    if (catalog != null)
                    {
                        list.Add(catalog.GetDefinition());
                    }
                    Table footprint = mosaicDataset.GetFootprint();
                    if (footprint != null)
                    {
                        list.Add(footprint.GetDefinition());
                    }
                    // An exception while getting the boundary or seamline table is swallowed, and
                    // only that table is left out of the list.
                    try
                    {
                        Table boundary = mosaicDataset.GetBoundary();
                        if (boundary != null)
                        {
                            list.Add(boundary.GetDefinition());
                        }
                    }
                    catch {}
                    try
                    {
                        Table seamline = mosaicDataset.GetSeamline();
                        if (seamline != null)
                        {
                            list.Add(seamline.GetDefinition());
                        }
                    }
                    catch {}
                }
            }
            return list;
        }

        private Dataset SearchNext()
        {
            // Returns null both at the end of the list and, further down, for a definition with no
            // domain fields, so callers rely on SearchCompleted to know when to stop.
            if (_currentIndex >= _tableDefinitions.Count)
            {
                return null;
            }
            TableDefinition definition = _tableDefinitions[_currentIndex];
            Dataset dataset = new Dataset
            {
                Name = definition.GetName()
            };
            // If reading fields throws, the exception is swallowed and whatever was collected up
            // to that point is still kept. The finally block advances the cursor, so a definition
            // that keeps failing cannot stall the loop.
            try
            {
                foreach (ArcGIS.Core.Data.Field item in definition.GetFields())
                {
                    ArcGIS.Core.Data.Domain domain = item.GetDomain();
                    string domainName = domain?.GetName();
                    if (!string.IsNullOrEmpty(domainName))
                    {
                        dataset.Fields.Add(new Field
                        {
                            Name = item.Name,
                            DomainName = domainName
                        });
                    }
                    // Subtypes are enumerated again for each field. A subtype entry is matched by
                    // both name and code, so each subtype appears once and gathers fields across
                    // iterations. For example, fields A and B both having domains under code 1
                    // "Main" produce one Subtype holding two Fields.
                    foreach (ArcGIS.Core.Data.Subtype subtype in definition.GetSubtypes())
                    {
                        ArcGIS.Core.Data.Domain subtypeDomain = item.GetDomain(subtype);
                        string subtypeDomainName = subtypeDomain?.GetName();
                        if (subtypeDomainName == null)
                        {
                            continue;
                        }
                        string subtypeName = subtype.GetName();
                        int subtypeCode = subtype.GetCode();
                        Subtype foundSubtype = dataset.Subtypes.FirstOrDefault(a => a.Name == subtypeName && a.Code == subtypeCode);
                        if (foundSubtype == null)
                        {
                            foundSubtype = new Subtype(subtypeCode, subtypeName);
                            dataset.Subtypes.Add(foundSubtype);
                        }
                        foundSubtype.Fields.Add(new Field
                        {
                            Name = item.Name,
                            DomainName = subtypeDomainName
                        });
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                _currentIndex++;
            }
            if (dataset.IsEmpty)
            {
                return null;
            }
            _foundDatasets.Add(dataset);
            return dataset;
        }

        /// <summary>
        /// Builds a new Dataset that keeps only the fields whose domain matches, plus only the
        /// subtypes that have such fields. The Field objects are shared with the source rather than
        /// recreated. It returns null when nothing matches or when the source is null or empty.
        /// </summary>
        private static Dataset FilterByDomain(Dataset source, string domainName)
        {
            if (source == null || source.IsEmpty)
            {
                return null;
            }
            Dataset dataset = new Dataset
            {
                Name = source.Name
            };
            IEnumerable<Field> relevantFields = source.Fields.Where(x => x.DomainName.EqualsCI(domainName));
            dataset.Fields.AddRange(relevantFields);
            foreach (Subtype subtype in source.Subtypes)
            {
                List<Field> relevantSubtypeFields = subtype.Fields.Where(x => x.DomainName.EqualsCI(domainName)).ToList();
                if (relevantSubtypeFields.Count > 0)
                {
                    Subtype newSubtype = new Subtype(subtype.Code, subtype.Name);
                    newSubtype.Fields.AddRange(relevantSubtypeFields);
                    dataset.Subtypes.Add(newSubtype);
                }
            }
            if (dataset.IsEmpty)
            {
                return null;
            }
            return dataset;
        }
    }
}
