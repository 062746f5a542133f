/*
 * Static helpers that read data from the current ArcGIS Pro project: its path and name, a location
 * for new projects, the names of folder connections and geodatabases, and the datasets and data
 * locations a map uses. The project-based methods first fetch the project object and return null
 * when it is absent. The two async list methods await a call on their container before enumerating
 * it, then filter items and map each one to a string.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Catalog;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Internal.Catalog;
using ArcGIS.Desktop.Mapping;
using System.Linq;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ProjectDataSources
    {

        #region Public Methods

        public static string GetProjectPath()
        {
            var project = SingletonHolder3005.cocx();
            if (project == null) return null;
            return SelfHolder1102.durm(project);
        }

        public static string GetProjectName()
        {
            var project = SingletonHolder3005.cocx();
            if (project == null) return null;
            return SelfHolder1112.duro(project);
        }

        public static string GetNewProjectLocation()
        {
            var newProjectSettings = SelfHolder1122.durq();
            if (newProjectSettings == null) return null;
            return SelfHolder1132.durs(newProjectSettings);
        }

        public static async Task<IReadOnlyList<string>> GetFolderConnectionNamesAsync()
        {
            var project = SingletonHolder3005.cocx();
            FolderConnectionContainer folderConnectionContainer = (project == null) ? null : SelfHolder1202.dusg(project);
            if (folderConnectionContainer == null) return null;
            // The container is enumerated only after this awaited call completes.
            await SelfHolder1212.dusi(folderConnectionContainer);
            // Items for which dusa is true are dropped, and ToArray materializes the result so
            // callers get a fixed list, not a lazy query.
            return folderConnectionContainer.Where(a => !SelfHolder1172.dusa(a)).Select(a => Slot066.conc(a)).ToArray();
        }

        public static async Task<IReadOnlyList<string>> GetGdbNamesAsync()
        {
            var project = SingletonHolder3005.cocx();
            GDBContainer gdbContainer = (project == null) ? null : Slot276.cpdg(project);
            if (gdbContainer == null) return null;
            await SelfHolder1222.dusk(gdbContainer);
            return gdbContainer.Where(a => !SelfHolder1172.dusa(a)).Select(a => Slot066.conc(a)).ToArray();
        }

        private static IReadOnlyList<string> GetMapLocations(this Map m)
        {
            var datasets = SelfHolder1142.duru(m);
            // A dataset whose lookup throws yields a null entry instead of aborting the whole
            // list. A path is rewritten by crni only when cpas accepts it and crak with the
            // decoded literal is false.
            var locations = datasets.Select(ds => { try { var path = InstanceHolder05013.dtac(ds); if (Slot243.cpas(path) && !StaticInstanceHolder400.crak(path, StringResourceDecoder.Decrypt("\uEAF8\uEAA5\uEAB2\uEAB3", 59988))) path = InstanceHolder0529.crni(path); return path; } catch { return null; } }).ToArray();
            // Entries rejected by cpca are removed, then duplicates are collapsed using the
            // comparer from cwhw.
            return locations.Where(o => !Slot260.cpca(o)).Distinct(StaticHolder134.cwhw()).ToArray();
        }

        public static IEnumerable<Dataset> GetMapDatasets(this Map theMap)
        {
            // A null map gives an empty sequence, not null as the other methods return.
            if (theMap == null) return System.Array.Empty<Dataset>();
            // The query is lazy, so dtbi runs, and may throw, only when the caller enumerates it.
            // Null results are skipped.
            return SelfHolder1152.durw(theMap).Select(a => InstanceHolder06612.dtbi(a)).Where(d => d != null);
        }
        #endregion
    }
}
