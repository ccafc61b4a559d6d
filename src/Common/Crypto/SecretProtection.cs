using Obrabex.Common.Crypto;
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace Obrabex.Sdx.Common.Crypto
{
    /// <summary>
    /// The purpose a secret is protected for
    /// </summary>
    public enum SecretProtection
    {
        SdxDataProtectionScratch
    }

    /// <summary>
    /// A secret protected with the data protection API
    /// </summary>
    public class ProtectedSecret
    {
        readonly byte[] _data;

        internal ProtectedSecret(byte[] data)
        {
            _data = data;
        }

        public byte[] DataToArray()
        {
            return (byte[])_data.Clone();
        }
    }

    /// <summary>
    /// Protects secrets for a purpose, in the scope CryptoFactory reads
    /// </summary>
    public static class SecretProtectionExtensions
    {
        /// <summary>
        /// Protects the secret's UTF-8 bytes with the purpose's name as entropy, and disposes the secret
        /// </summary>
        public static ProtectedSecret Protect(this SecureString secret, SecretProtection purpose)
        {
            using (secret)
            {
                IntPtr text = Marshal.SecureStringToBSTR(secret);
                try
                {
                    var data = Encoding.UTF8.GetBytes(Marshal.PtrToStringBSTR(text));
                    return new ProtectedSecret(ProtectedData.Protect(data, Encoding.UTF8.GetBytes(purpose.ToString()), CryptoFactory.DataProtectionScope));
                }
                finally
                {
                    Marshal.ZeroFreeBSTR(text);
                }
            }
        }
    }
}
