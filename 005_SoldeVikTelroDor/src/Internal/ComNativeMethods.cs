using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;

namespace SoldeVik.TelroDor.Internal
{
    internal static class ComNativeMethods
    {
        /// <summary>
        /// <para>Provides a generic way for a COM server to make itself available
        /// to multiple clients.</para>
        /// <para>The <b>GetActiveObject</b> function obtains the current instance
        /// of a running object and retrieves a pointer to the object's
        /// <b>IUnknown</b> interface.</para>
        /// </summary>
        /// <param name="clsid">
        /// <para>[in] A reference to the CLSID of the requested object.</para>
        /// </param>
        /// <param name="reserved">
        /// <para>[in] Reserved; must be <b>NULL</b>.</para>
        /// </param>
        /// <param name="unknown">
        /// <para>[out, iid_is(riid)] Pointer to the requested interface.</para>
        /// </param>
        /// <code language="C++">
        /// SCODE GetActiveObject(
        ///   [in] REFCLSID rclsid,
        ///   [in] void *pReserved,
        ///   [out, iid_is(riid)] IUnknown **ppUnk
        /// );
        ///  </code>
        [DllImport(Ole32Library, EntryPoint = "GetActiveObject", PreserveSig = false)]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        private static extern void GetActiveObject(
            ref System.Guid clsid,
            System.IntPtr reserved,
            [MarshalAs(UnmanagedType.Interface)] out object unknown);

        [SecurityCritical]
        public static object GetActiveObjectByProgId(string progId)
        {
            System.Guid clsid = default;
            object result = null;
            try
            { CLSIDFromProgIDEx(progId, out clsid); }
            catch (System.Exception) { CLSIDFromProgID(progId, out clsid); }
            GetActiveObject(ref clsid, System.IntPtr.Zero, out result);
            return result;
        }

        /// <summary>
        /// the name of the COM Dll file "oleaut32.dll"
        /// </summary>
        internal const string Ole32Library = "oleaut32.dll";

        /// <summary>
        /// the name of the COM Dll file "ole32.dll"
        /// </summary>
        internal const string OleAut32Library = "ole32.dll";

        #region Classic COM

        #region ole32.dll

        /// <summary>
        /// <para>Retrieves the CLSID associated with the given ProgID. The
        /// CLSID can then be passed to CoCreateInstance.</para>
        /// </summary>
        /// <param name="progId">
        /// <para>[in] Pointer to the ProgID. Note that ProgIDs are restricted
        /// to 39 characters.</para>
        /// </param>
        /// <param name="clsid">
        /// <para>[out] Pointer to the CLSID.</para>
        /// </param>
        /// <code language="C++">
        /// HRESULT CLSIDFromProgIDEx(
        ///   [in] LPCOLESTR lpszProgID,
        ///   [out] LPCLSID lpclsid
        /// );
        ///  </code>
        [DllImport(OleAut32Library, EntryPoint = "CLSIDFromProgIDEx", PreserveSig = false)]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        private static extern void CLSIDFromProgIDEx(
            [MarshalAs(UnmanagedType.LPWStr)]
            string progId,
            out System.Guid clsid);

        /// <summary>
        /// <para>Retrieves the CLSID for a given ProgID.</para>
        /// </summary>
        /// <param name="progId">
        /// <para>[in] Pointer to the ProgID.</para>
        /// </param>
        /// <param name="clsid">
        /// <para>[out] Pointer to the CLSID.</para>
        /// </param>
        /// <code language="C++">
        /// HRESULT CLSIDFromProgID(
        ///   [in] LPCOLESTR lpszProgID,
        ///   [out] LPCLSID lpclsid
        /// );
        ///  </code>
        [DllImport(OleAut32Library, EntryPoint = "CLSIDFromProgID", PreserveSig = false)]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        private static extern void CLSIDFromProgID(
            [MarshalAs(UnmanagedType.LPWStr)]
            string progId,
            out System.Guid clsid);

        #endregion

        #endregion
    }
}
