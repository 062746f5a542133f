using Microsoft.Office.Interop.Excel;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ExcelApplicationExtensions
    {
        /// <summary>
        /// ProgID of the <see cref="Microsoft.Office.Interop.Excel.Application">Excel Application</see> object.
        /// </summary>
        private const string ExcelProgId = "Excel.Application";

        [DllImport("user32.dll", EntryPoint = "SwitchToThisWindow")]
        private static extern void SwitchToThisWindow(System.IntPtr hWnd, bool altTab);

        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId", SetLastError = true)]
        private static extern uint GetWindowThreadProcessId(System.IntPtr hWnd, out uint processId);

        #region Connecting to and Disconnecting from a Running Instance of Excel

        /// <summary>
        /// Attaches to the currently running instance of Excel.exe.
        /// </summary>
        /// <returns>
        /// A <see cref="Microsoft.Office.Interop.Excel.ApplicationClass">
        /// Excel Application object</see> or null, if Excel application is not running in current user session.
        /// </returns>
        /// <remarks>
        /// This method uses Running Object Table (ROT) to get a reference to
        /// the Excel Application object.
        /// </remarks>
        [DebuggerHidden]
        public static Microsoft.Office.Interop.Excel.Application GetActiveExcelApplication()
        {
            try
            { return (Microsoft.Office.Interop.Excel.Application)InstanceHolder4435.eydq(StringResourceDecoder.Decrypt("", 63663)); }
            catch (System.Runtime.InteropServices.COMException) { }
            return null;
        }
        #endregion

        #region Focus

        /// <summary>
        /// Tries to unlock the Excel application.
        /// </summary>
        /// <param name="excelApp">Excel application.</param>
        /// <returns>true, if an error occurred; false, otherwise.</returns>
        public static bool TryUnlockExcel(this Microsoft.Office.Interop.Excel.Application excelApp)
        {
            try
            {
                if (InstanceHolder4445.eyds(excelApp))
                {
                    InstanceHolder4455.eydu(excelApp, false);
                    InstanceHolder4455.eydu(excelApp, true);
                }
                else
                { return false; }
            }
            catch (System.Exception ex)
            { SingletonHolder0384.cnit(ex, StringResourceDecoder.Decrypt("", 61422)); return true; }
            return false;
        }

        /// <summary>
        /// Switches application window to activated mode when it is brought to the foreground.
        /// </summary>
        /// <param name="excelApp">Excel application.</param>
        public static void ActivateWindow(this Microsoft.Office.Interop.Excel.Application excelApp)
        {
            InstanceHolder4475.eydy(InstanceHolder4465.eydw(excelApp), true);
        }
        #endregion

        #region ProcessId
        /// <summary>
        /// Gets process id for Excel Application object.
        /// </summary>
        /// <param name="excelApp">Excel application.</param>
        /// <returns>Process ID.</returns>
        public static int GetProcessId(this Microsoft.Office.Interop.Excel.Application excelApp)
        {
            uint processId = default;
            InstanceHolder4485.eyea(InstanceHolder4465.eydw(excelApp), ref processId);
            return (int)processId;
        }

        #endregion

    }
}
