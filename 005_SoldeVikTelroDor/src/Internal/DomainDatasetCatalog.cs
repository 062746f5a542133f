/*
 * Builds an incremental catalog of which geodatabase tables and feature classes have fields that
 * use domains. LoadDefinitions gathers table, feature class and mosaic-dataset feature class
 * definitions once. SearchMore then scans one definition per call, advancing the shared _index and
 * storing non-empty results in _datasets. Search scans to the end, and LoadDatasetAsync stops at
 * the first match, leaving _index where a later call resumes. HasFieldNamed and GetDatasetsNamed
 * only read what has been scanned so far, and all geodatabase work runs inside QueuedTask.Run.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using ArcGIS.Core.Data;
using ArcGIS.Core.Data.Raster;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using DomainManager = SoldeVik.TelroDor.Tools.DomainManager;
namespace SoldeVik.TelroDor.Internal
{
    public sealed class DomainDatasetCatalog
    {
        /// <summary>
        /// Position of the next definition to scan; it only ever grows.
        /// </summary>
        private int _index = 0;
        private readonly Geodatabase _gdb;
        private IReadOnlyList<TableDefinition> _tableDefinitions;
        private readonly List<DomainManager.Dataset> _datasets = new();
        public DomainDatasetCatalog(Geodatabase gdb)
        {
            _gdb = gdb;
        }
        /// <summary>
        /// True once every definition has been scanned; while _tableDefinitions is still null the
        /// lifted comparison yields false.
        /// </summary>
        public bool IsIndexInRange => _index >= _tableDefinitions?.Count;
        /// <summary>
        /// To search all <see cref="DomainManager.Dataset"/> from a <see cref="Geodatabase"/>
        /// </summary>
        /// <param name="statusUpdate">Add message for notifying progress</param>
        /// <returns></returns>
        public Task Search(IProgressReporter statusUpdate)
        {
            // A finished scan is never repeated, so a second call completes immediately.
            if (IsIndexInRange) return Task.CompletedTask;
            return QueuedTask.Run(() =>
            {
                statusUpdate.Message = StringResourceDecoder.Decrypt("", 57981);
                LoadDefinitions();
                while (!IsIndexInRange && !statusUpdate.IsCanceled)
                {
                    // The progress text embeds the current index and the total definition count,
                    // e.g. position 3 of 40.
                    statusUpdate.Message = $"{StringResourceDecoder.Decrypt("", 57651)}{_index}{StringResourceDecoder.Decrypt("", 58773)}{_tableDefinitions.Count}";
                    SearchMore();
                }
            });
        }
        /// <summary>
        /// Search for the first dataset whose fields use a domain
        /// </summary>
        /// <param name="tableName">Domain name</param>
        /// <param name="statusUpdate">Add message for notifying progress</param>
        public Task<DomainManager.Dataset> LoadDatasetAsync(string tableName, IProgressReporter statusUpdate)
        {
            return QueuedTask.Run(() =>
            {
                LoadDefinitions();
                while (!IsIndexInRange && !statusUpdate.IsCanceled)
                {
                    // SearchMore yields null for a definition without domain fields, and
                    // FilterDatasetFor passes null through, so the loop simply moves on.
                    var res = FilterDatasetFor(SearchMore(), tableName);
                    if (res != null) return res;
                }
                return null;
            });
        }
        public bool? HasFieldNamed(string tableName)
        {
            // Returns null until the whole geodatabase has been scanned, because a partial scan
            // cannot prove that no field uses the domain.
            if (!IsIndexInRange) return null;
            foreach (var ds in _datasets)
            {
                // Domain names are compared with case-sensitive ordinal Equals.
                if (ds.Fields.Any(x => x.DomainName.Equals(tableName)))
                {
                    return true;
                }
                foreach (var ss in ds.Subtypes)
                {
                    if (ss.Fields.Any(x => x.DomainName.Equals(tableName)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// The datasets searched so far whose fields use a domain
        /// </summary>
        /// <param name="tableName">Domain name</param>
        /// <returns></returns>
        public IEnumerable<DomainManager.Dataset> GetDatasetsNamed(string tableName)
        {
            // The result holds reduced copies with only the matching fields, materialised eagerly
            // by ToList.
            return _datasets.Select(ds => FilterDatasetFor(ds, tableName)).Where(e => e is not null).ToList();
        }
        #region Private
        private void LoadDefinitions()
        {
            // Definitions are loaded only once, and Union drops items that are equal under the
            // default comparer.
            if (_tableDefinitions is null)
                _tableDefinitions =
                    _gdb.GetDefinitions<TableDefinition>().Union(
                        _gdb.GetDefinitions<FeatureClassDefinition>()).Union(
                        GetFeatureClassFromMosaicDataset(_gdb.GetDefinitions<MosaicDatasetDefinition>())).ToList();
        }
        private List<FeatureClassDefinition> GetFeatureClassFromMosaicDataset(IEnumerable<MosaicDatasetDefinition> l3)
        {
            var lf = new List<FeatureClassDefinition>();
            foreach (var def in l3)
            {
                // A mosaic dataset that cannot be opened contributes nothing.
                if (DatasetUtilities.TryOpenDataset<MosaicDataset>(_gdb, def.GetName(), out var ds))
                {
                    var fc = ds.GetFootprint();
                    if (fc is not null) lf.Add(fc.GetDefinition());
                    fc = ds.GetBoundary();
                    if (fc is not null) lf.Add(fc.GetDefinition());
                    // Catalog and seamline access is guarded separately, so a failure there still
                    // keeps the footprint and boundary already added.
                    try
                    {
                        fc = ds.GetCatalog();
                        if (fc is not null) lf.Add(fc.GetDefinition());
                    }
                    catch
                    { /*This is raising errors*/}
                    try
                    {
                        fc = ds.GetSeamline();
                        if (fc is not null) lf.Add(fc.GetDefinition());
                    }
                    catch
                    { /*This is raising errors*/}
                }
            }
            return lf;
        }
        private DomainManager.Dataset SearchMore()
        {
            // Guards against a call after the last definition, returning null without advancing.
            if (_index >= _tableDefinitions.Count)
                return null;
            var def = _tableDefinitions[_index];
            var ds = new DomainManager.Dataset
            {
                Name = def.GetName()
            };

            try
            {
                foreach (var field in def.GetFields())
                {
                    var dom0 = field.GetDomain();
                    var n0 = dom0?.GetName();
                    // Field-level domains are kept only when the name is non-empty.
                    if (!string.IsNullOrEmpty(n0))
                        ds.Fields.Add(new DomainManager.Field()
                        {
                            Name = field.Name,
                            DomainName = n0
                        });
                    // Each subtype is checked for a subtype-specific domain on this field.
                    foreach (var st in def.GetSubtypes())
                    {
                        var dom = field.GetDomain(subtype: st);
                        var n = dom?.GetName();
                        if (n is not null)
                        {
                            var st_name = st.GetName();
                            var st_code = st.GetCode();
                            // Subtype entries are grouped by both name and code, so each subtype
                            // appears once per dataset.
                            var st2 = ds.Subtypes.FirstOrDefault(x => x.Name.Equals(st_name) && x.Code == st_code);
                            if (st2 is null)
                            {
                                st2 = new DomainInfo(st_code, st_name);
                                ds.Subtypes.Add(st2);
                            }
                            st2.Fields.Add(new DomainManager.Field()
                            {
                                Name = field.Name,
                                DomainName = n
                            });
                        }
                    }
                }
            }
            catch { }
            finally
            {
                // Advancing in finally ensures a definition that throws cannot stall the scan
                // loops forever.
                _index++;
            }

            // Only datasets with at least one domain field are kept in _datasets.
            if (ds.IsEmpty)
            {
                ds = null;
            }
            else
            {
                _datasets.Add(ds);
            }
            return ds;
        }
        /// <summary>
        /// Returns a new dataset with only the fields whose domain matches, or null. For example,
        /// fields A(D1) and B(D2) plus subtype 1 with C(D1), filtered by D1, give A and subtype 1
        /// with C.
        /// </summary>
        private static DomainManager.Dataset FilterDatasetFor(DomainManager.Dataset ds2, string tableName)
        {
            if (ds2 is null || ds2.IsEmpty)
                return null;
            var ds = new DomainManager.Dataset
            {
                Name = ds2.Name
            };
            var fs = ds2.Fields.Where(x => x.DomainName.Equals(tableName));
            ds.Fields.AddRange(fs);
            foreach (var st in ds2.Subtypes)
            {
                var fs2 = st.Fields.Where(x => x.DomainName.Equals(tableName)).ToList();
                // Subtypes without a matching field are left out of the copy.
                if (fs2.Count > 0)
                {
                    var st2 = new DomainInfo(st.Code, st.Name);
                    st2.Fields.AddRange(fs2);
                    ds.Subtypes.Add(st2);
                }
            }
            return ds.IsEmpty ?
                null
                : ds;
        }
        #endregion
    }
}
