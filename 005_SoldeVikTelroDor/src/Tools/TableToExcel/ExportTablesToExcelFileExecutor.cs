/*
 * Exports one or more tables or layers to Excel after the license status has been checked.
 * OnExecute first rejects the run if the license does not cover the current version, date or
 * subscription. It then checks field counts and visits each data source in turn. For each source
 * it records whether rows are selected, reads the rows into a cursor, derives a unique worksheet
 * name, and writes the rows. Sheet names already used are kept in a shared set so later sources
 * get distinct names.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using SoldeVik.TelroDor.Core;
using ObriNo.Licensing;
using ObriNo.Licensing.Core;

namespace SoldeVik.TelroDor.Tools.TableToExcel
{
   public class ExportTablesToExcelFileExecutor : ExportAttributesToExcelFileExecutor
   {
      public IReadOnlyList<IDisplayTable> DataSources { get; set; }

      protected override void ValidateParameters()
      {
         // A single sheet may hold the full XLSX column count, while one sheet per layer uses the
         // separate indexed limit; any source with more export fields aborts the whole export
         // before anything is written.
         var maxColSheetThreshold = XlsxMaxColumnCount;
         if (ExportOptions.UseWorksheetPerLayer)
            maxColSheetThreshold = _INDEXED_SHEET_MAX_COL_COUNT;
         foreach (var dataSource in DataSources)
            if (dataSource.GetExportFields(null, false).Count > maxColSheetThreshold)
               throw new InvalidOperationException(string.Format(AddInResources.IXToolExecutor__ErrorMessage_ExportExceedTooManyFields,
                  maxColSheetThreshold));
      }

      internal override void OnExecute(ICancelTracker ct)
      {
         // Version-bound licenses must name exactly the product's major version; a missing version
         // also fails.
         if (Status.LicenseData.IsVersionBound)
         {
            var licensedVersion = Status.LicenseData.MajorVersion;
            if (!licensedVersion.HasValue || licensedVersion.Value != Status.ProductMajorVersion)
               throw new LicenseException(Status.LicenseProvider.GetDefaultInvalidLicenseMessage());
         }

         var usageType = Status.LicenseData.UsageType;
         switch (usageType)
         {
            case LicenseUsageType.Perpetual:
            case LicenseUsageType.Trial:
               // The valid window starts at the latest of the release date, ValidFrom and
               // ValidFor. It ends at the earliest of ValidFor plus ExtraDaysValid, ValidUntil
               // when checked, and release date plus MaintenanceDays. For example, with ValidFor
               // on day D and ExtraDaysValid of 30, the window ends on D+30.
               var fromDate = Status.LicenseData.Product.ReleaseDate;
               var fromDateDefault = fromDate ?? new DateTime(1, 1, 1);
               var startDate = DateTime.MinValue;
               var endDate = DateTime.MaxValue;
               if (startDate < fromDateDefault)
                  startDate = fromDateDefault;
               if (Status.LicenseData.ValidFrom != null && startDate < Status.LicenseData.ValidFrom.Value)
                  startDate = Status.LicenseData.ValidFrom.Value;
               if (Status.LicenseData.ValidFor != null)
               {
                  if (startDate < Status.LicenseData.ValidFor.Value)
                     startDate = Status.LicenseData.ValidFor.Value;
                  var extraDays = Status.LicenseData.ExtraDaysValid;
                  if (extraDays != null && extraDays.Value > 0 &&
                      endDate > Status.LicenseData.ValidFor.Value.AddDays(extraDays.Value))
                     endDate = Status.LicenseData.ValidFor.Value.AddDays(extraDays.Value);
               }

               if (Status.LicenseData.ValidUntil != null && Status.LicenseData.CheckValidUntil &&
                   endDate > Status.LicenseData.ValidUntil.Value)
                  endDate = Status.LicenseData.ValidUntil.Value;
               var maintenanceDays = Status.LicenseData.MaintenanceDays;
               if (maintenanceDays != null && maintenanceDays.Value > 0 &&
                   endDate > fromDateDefault.AddDays(maintenanceDays.Value))
                  endDate = fromDateDefault.AddDays(maintenanceDays.Value);

               var oneDay = new TimeSpan(1, 0, 0, 0);
               var today = DateTime.Now.Date;
               // Today may be up to one day before the start, but must not be after the end.
               if (!(startDate <= today + oneDay) || !(today <= endDate))
                  throw new LicenseException(Status.LicenseProvider.DefaultLicenseExpiredMessage);
               if (Status.LicenseData.UsageType == LicenseUsageType.None)
                  throw new LicenseException(Status.LicenseProvider.GetDefaultInvalidLicenseMessage());
               break;
            case LicenseUsageType.Subscription:
               var timeLeft = Status.LicenseData.SubscriptionTimeLeft;
               // An unknown time left passes; an expired subscription passes only while grace time
               // remains.
               if (timeLeft.HasValue && timeLeft.Value.TotalDays <= 0)
               {
                  var graceLeft = Status.LicenseData.GracePeriodLeft;
                  if (!graceLeft.HasValue || graceLeft.Value.TotalDays <= 0)
                     throw new LicenseException(Status.LicenseProvider.DefaultLicenseExpiredMessage);
               }

               break;
            case LicenseUsageType.None:
               throw new LicenseException(Status.LicenseProvider.GetInvalidLicenseMessage(Status.LicenseData));
            default:
               throw new ArgumentException(Status.UnableToFindUsageTypeMessage);
         }

         ct.SetMessage(AddInResources.ExportTablesToExcel_Preparing);
         ValidateParameters();
         ct.SetIndeterminate();
         // With one combined sheet, options needing a reset are reset once, before any source is
         // read.
         if (!ExportOptions.UseWorksheetPerLayer && ExportOptions.NeedsReset)
            ExportOptions.Reset();

         // PrepostTableToExcelCore refills the cursor and row count through ref on each pass; the
         // count then bounds the progress range.
         RowCursor table2 = null;
         var row2 = 0;
         foreach (var dataSource in DataSources)
         {
            VisitDataSource(dataSource);

            var selection = CurrentDataSource.GetSelection();
            // A null selection counts as zero selected rows.
            var selectedCount = selection == null ? 0 : selection.GetCount();
            HasSelectedRows = selectedCount > 0;

            ct.SetMessage(AddInResources.ExportTablesToExcel_ReadingTable);
            PrepostTableToExcelCore(ref table2, ref row2);

            // The sheet name comes from the layer name, else the standalone table name, else a
            // default resource string.
            var sheetName = (CurrentDataSource as BasicFeatureLayer)?.Name ??
                            (CurrentDataSource as StandaloneTable)?.Name ??
                            AddInResources.ExportTablesToExcel_DefaultSheetName;
            _currentSheetName = ValidWorksheetName(sheetName);
            // The cursor is disposed after each source, whether or not rows were written from it.
            using (var table3 = table2)
            {
               ct.SetIndeterminate();
               ct.SetRange(0, row2, 1);
               if (!ExportOptions.UseWorksheetPerLayer)
                  ExportRowsToExcel(ct, table3, row2);
            }
            // The name is recorded after the export so later sources cannot reuse it.
            _suggestedSheetNames.Add(_currentSheetName);
         }
      }

      /// <summary>
      /// Names are cut to 26 characters first. An unused name is returned as is; otherwise j counts
      /// up from 1 through the resource format until it produces an unused name. For example, if
      /// the name and the j=1 form are both taken, the j=2 form is returned.
      /// </summary>
      private string ValidWorksheetName(string aName)
      {
         const int MAX_WORKSHEETNAME_LEN = 26;
         int j;
         do
         {
            if (aName.Length > MAX_WORKSHEETNAME_LEN)
               aName = aName.Substring(0, MAX_WORKSHEETNAME_LEN);
            if (!_suggestedSheetNames.Contains(aName))
               return aName;
            j = 1;
            string nextName;
            while (_suggestedSheetNames.Contains(nextName = string.Format(AddInResources.XToolExecutor__ValidWorksheetName_DefaultSheetName, aName, j)))
               j++;
            return nextName;
         } while (true);
      }

      private readonly HashSet<string> _suggestedSheetNames = new HashSet<string>();
   }
}
