using System.Security.Cryptography;
using System.Text;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Hashes of UTF-8 text as lower-case hex, the way stored passwords and PINs are compared.
    /// </summary>
    public static class Crypto
    {
        public static string CalculateSHA1(string text)
        {
            using (var sha = SHA1.Create())
                return HexUtil.BytesToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty))).ToLowerInvariant();
        }

        public static string CalculateSHA256(string text)
        {
            using (var sha = SHA256.Create())
                return HexUtil.BytesToHexString(sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty))).ToLowerInvariant();
        }
    }
}
