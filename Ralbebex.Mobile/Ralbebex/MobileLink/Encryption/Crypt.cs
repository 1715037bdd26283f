using System;
using System.Security.Cryptography;
using System.Text;

namespace Ralbebex.MobileLink.Encryption
{
    /// <summary>
    /// Hashes sent in the wGLN request headers: the driver's passwords and an integrity value of
    /// the message body.
    /// </summary>
    public static class Crypt
    {
        /// <summary>
        /// Base64 of the SHA-256 of the UTF-8 password, so the password itself never travels.
        /// </summary>
        public static string passwordHash(string password)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty)));
            }
        }

        /// <summary>
        /// A GUID made from the MD5 of the UTF-8 content; the server computes the same value to
        /// see that the body was not altered on the way.
        /// </summary>
        public static string ContentGuid(string content)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(content ?? string.Empty))).ToString();
            }
        }
    }
}
