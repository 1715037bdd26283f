using System.IO;
using System.Linq;
using System.Reflection;

namespace GARVEVEX.Foundation.Core.Utils
{
    public static class ResourceLoader
    {
        /// <summary>
        /// The text of the assembly's embedded resource whose name ends with the given name; null
        /// when there is none.
        /// </summary>
        public static string GetEmbeddedResourceString(string resourceName, Assembly assembly)
        {
            var name = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(resourceName));
            if (name == null)
                return null;

            using (var stream = assembly.GetManifestResourceStream(name))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}
