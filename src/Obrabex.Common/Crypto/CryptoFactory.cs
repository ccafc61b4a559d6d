using Microsoft.Win32;
using System;
using System.Security.Cryptography;

namespace Obrabex.Common.Crypto
{
    /// <summary>
    /// The machine's data protection settings
    /// </summary>
    public static class CryptoFactory
    {
        public static DataProtectionScope DataProtectionScope { get; private set; }

        /// <summary>
        /// Reads the scope from HKLM\SOFTWARE\Obrabex\Switch; CurrentUser when it is not set
        /// </summary>
        public static void InitializeFromRegistry()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Obrabex\Switch"))
            {
                var scope = key == null ? null : key.GetValue("DataProtectionScope") as string;
                DataProtectionScope = scope == null ? DataProtectionScope.CurrentUser
                    : (DataProtectionScope)Enum.Parse(typeof(DataProtectionScope), scope);
            }
        }
    }
}
