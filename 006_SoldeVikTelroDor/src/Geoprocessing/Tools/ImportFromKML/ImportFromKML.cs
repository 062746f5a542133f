/*
 * Supplies a KML import tool with its checks and its importer. The KML path is checked by trying
 * to open it, and the output dataset name is checked against the output storage. Importing itself
 * goes to a new KmlImporter built from the given parameters.
 */
using System;
using SoldeVik.TelroDor.Geoprocessing.Data;
using SoldeVik.TelroDor.Internal;
namespace SoldeVik.TelroDor.Geoprocessing.Tools.ImportFromKML
{
    public class ImportFromKML
    {
        /// <summary>
        /// Returns null for an empty path and for a source that opens, so null means there is no
        /// error to report; only a failure to open gives a message.
        /// </summary>
        public string ValidateKML(string path)
        {
            int num;
            if (SpatialReferenceStringChecker.IsEmpty(path))
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            if (num == 0)
            {
                return null;
            }
            try
            {
                // The resource is opened only to prove that it can be, and the empty using block
                // disposes it at once.
                using (IResource document = SourceFactory.Open(path, true))
                {
                }
            }
            catch (Exception ex)
            {
                return ErrorMessageFormatter.Format(ex);
            }
            return null;
        }

        public string ValidateTemplate(string datasetName, GPWorkspaceInfo outputStorage)
        {
            return TemplateValidator.Validate(outputStorage, datasetName);
        }

        public KmlImporter GetImporter(KmlImporterParameters parameters)
        {
            return new KmlImporter(parameters);
        }
    }
}
