using System;

namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Bytes as upper-case hex text (two characters a byte) and back, as images travel to the
    /// server.
    /// </summary>
    public static class HexUtil
    {
        public static string BytesToHexString(byte[] bytes)
        {
            return Convert.ToHexString(bytes);
        }

        public static byte[] HexStringToBytes(this string hex)
        {
            return Convert.FromHexString(hex);
        }
    }
}
