/*
 * Builds an export request from the stored settings and hands it to the shared ExcelExportHelper
 * instance, returning the export task.
 */
using System.Threading.Tasks;

using SoldeVik.TelroDor.Core;

namespace SoldeVik.TelroDor.Internal
{
    /// <summary>Запуск задачи выгрузки</summary>
    internal sealed class FeatureTaskRunner
    {
        private readonly AnalysisSettings m_settings;

        public FeatureTaskRunner(AnalysisSettings a_settings)
        {
            m_settings = a_settings;
        }

        /// <summary>
        /// Settings are read at each call, not at construction; the cancel tracker is optional and
        /// passed on as given.
        /// </summary>
        public Task RunAsync(ICancelTracker a_canceller = null)
        {
            ExcelExportHelper.ExportRequest l_request = new ExcelExportHelper.ExportRequest();
            l_request.Definition = m_settings.Layer;
            l_request.UseSelection = m_settings.UseSelection;
            l_request.FieldNames = m_settings.FieldNames;
            ExcelExportHelper.ExportRequest l_active = l_request;
            return ExcelExportHelper.Instance.ExportAsync(l_active, a_canceller);
        }
    }
}
