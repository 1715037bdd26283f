using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace GARVEVEX.Foundation.Core.Xml
{
    /// <summary>
    /// XML text to objects and back, without XML declaration and namespaces. A read object that
    /// is an IXmlValidator is told so once it is complete. No text (the body of a message that
    /// was not answered) reads as no object: the callers read it before they check the message.
    /// </summary>
    public static class Serializer
    {
        private static readonly XmlSerializerNamespaces NoNamespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });

        public static string Serialize<T>(T obj)
        {
            return Serialize(typeof(T), obj);
        }

        public static string Serialize(object obj)
        {
            return Serialize(obj.GetType(), obj);
        }

        public static string Serialize(Type type, object obj, XmlAttributeOverrides overrides = null)
        {
            var serializer = overrides == null ? new XmlSerializer(type) : new XmlSerializer(type, overrides);
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true };
            using (var stringWriter = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(stringWriter, settings))
                    serializer.Serialize(xmlWriter, obj, NoNamespaces);
                return stringWriter.ToString();
            }
        }

        public static T Deserialize<T>(this string xml, XmlAttributeOverrides overrides = null)
        {
            if (string.IsNullOrEmpty(xml))
                return default(T);
            var serializer = overrides == null ? new XmlSerializer(typeof(T)) : new XmlSerializer(typeof(T), overrides);
            using (var reader = new StringReader(xml))
                return Validated((T)serializer.Deserialize(reader));
        }

        public static T Deserialize<T>(XElement element)
        {
            using (var reader = element.CreateReader())
                return Validated((T)new XmlSerializer(typeof(T)).Deserialize(reader));
        }

        private static T Validated<T>(T obj)
        {
            (obj as IXmlValidator)?.OnXmlDeserialized();
            return obj;
        }
    }
}
