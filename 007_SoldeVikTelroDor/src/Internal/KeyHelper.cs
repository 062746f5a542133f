using System;
using System.Linq;
using System.Text;

namespace SoldeVik.TelroDor.Internal
{
    using System;
    using System.Text;
    using System.Security.Cryptography;

    /// <summary>
    /// Key and ID utility methods
    /// </summary>
    internal static class KeyHelper
    {
        /// <summary>
        /// Builds the product key for the current machine
        /// </summary>
        /// <returns>The machine's product key</returns>
        public static string ProductKey => TextConverter.efa(MachineInfo.edm());
        
        /// <summary>
        /// Converts a number into a hexadecimal ID of the form XXXX-XXXX
        /// </summary>
        /// <param name="value">Number value</param>
        /// <returns>Hexadecimal ID</returns>
        public static string ToHexId(int value)
        {
            var bytes = BitConverter.GetBytes(value);
            return string.Format("{0:X2}{1:X2}-{2:X2}{3:X2}", bytes[3], bytes[2], bytes[1], bytes[0]);
        }

        /// <summary>
        /// Parses a hexadecimal ID back into a number
        /// </summary>
        /// <param name="str">Hexadecimal ID (e.g. from result of ToHexId)</param>
        /// <returns>Number</returns>
        public static int FromHexId(string str)
        {
            var strings = str.Split('-');
            var number = (int)(UInt32.Parse(strings[0], System.Globalization.NumberStyles.AllowHexSpecifier) << 16 | UInt32.Parse(strings[1], System.Globalization.NumberStyles.AllowHexSpecifier));
            return number;
        }

        /// <summary>
        /// Reads the result code from the store
        /// </summary>
        /// <returns>The result code</returns>
        public static int ResultCode
        {
            get
            {
                ErrorReporter.eew(StringDecryptor.DecryptString("", 63705));
                int code = ComponentLoader.eey(StoreContext.Handle);
                ErrorReporter.eew(StringDecryptor.DecryptString("", 62988));
                return code;
            }
        }

    }
}
