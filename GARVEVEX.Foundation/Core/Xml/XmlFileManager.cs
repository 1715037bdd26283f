using System.IO;

namespace GARVEVEX.Foundation.Core.Xml
{
    /// <summary>
    /// Keeps one object as an XML file.
    /// </summary>
    public class XmlFileManager<T> where T : new()
    {
        public XmlFileManager(string path, string filename)
        {
            Filename = Path.Combine(path, filename);
        }

        public string Filename { get; }

        /// <summary>
        /// The object in the file; default when there is no file.
        /// </summary>
        public T Read()
        {
            return File.Exists(Filename) ? Serializer.Deserialize<T>(File.ReadAllText(Filename)) : default(T);
        }

        /// <summary>
        /// A new object when there is no file yet, as an empty file would read (its lists empty,
        /// not null); false when the file is unreadable or holds nothing.
        /// </summary>
        public bool TryReadNoNull(out T content)
        {
            try
            {
                content = File.Exists(Filename) ? Read() : Serializer.Deserialize<T>(Serializer.Serialize(new T()));
            }
            catch
            {
                content = default(T);
            }
            return content != null;
        }

        /// <summary>
        /// Nothing is written for no content. With safeWrite the file is written beside and then
        /// moved over the old one, so a failed write leaves the old file whole.
        /// </summary>
        public void Write(T content, bool safeWrite = true)
        {
            if (content == null)
                return;

            Directory.CreateDirectory(Path.GetDirectoryName(Filename));
            var xml = Serializer.Serialize(content);
            if (!safeWrite)
            {
                File.WriteAllText(Filename, xml);
                return;
            }

            var tempFile = Filename + ".tmp";
            File.WriteAllText(tempFile, xml);
            File.Move(tempFile, Filename, true);
        }

        public void Remove()
        {
            File.Delete(Filename);
        }
    }
}
