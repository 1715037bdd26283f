/*
 * Turns a type's XML serialization shape into XSD text by importing it into a mapping, exporting
 * that into a schema set, and writing each schema to one stream that is read back as a string.
 * When CoreRegistrar reports a non-debug build, it returns an empty string instead.
 */
using System.IO;
using System.Security;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace GARVEVEX.Foundation.Core.Extensions
{
    public static class XmlExtensions
    {
        /// <summary>
        /// Generates a string representation of the <see cref="XmlSchema"/> for the extended type.
        /// </summary>
        /// <typeparam name="T">The type to extend</typeparam>
        /// <param name="xmlType"></param>
        /// <returns></returns>
        public static string GenerateXSDSchema<T>(this T xmlType)
        {
            if (!CoreRegistrar.IsDebugBuild) { return ""; }
            var schemas = new XmlSchemas();
            var exporter = new XmlSchemaExporter(schemas);

            // Only the compile-time T is mapped, not the runtime type of the argument.
            var mapping = new XmlReflectionImporter().ImportTypeMapping(typeof(T));
            exporter.ExportTypeMapping(mapping);
            using (var memoryStream = new MemoryStream())
            {
                foreach (XmlSchema schema in schemas)
                {
                    schema.Write(memoryStream);
                }
                // Rewind so ReadToEnd starts at the first written byte.
                memoryStream.Position = 0;
                using (var streamReader = new StreamReader(memoryStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }
    }
}
