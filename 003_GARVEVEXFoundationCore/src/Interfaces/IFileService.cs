using System.Collections.Generic;

namespace GARVEVEX.Foundation.Core.Interfaces
{
    /// <summary>
    /// The app's folders and file helpers; the platform registers the implementation.
    /// </summary>
    public interface IFileService
    {
        string GetPrivatePath();
        string GetPublicPath();
        string GetPublicPath(string dirName, bool create);
        void CreateAbsPath(string absPath);
        string ReadAllText(string path);
        void WriteAllText(string path, string contents);
        bool FileExists(string path);
        void PackFiles(string zipFile, List<string> dirs, string filePattern, int maxZipFileSize);
    }
}
