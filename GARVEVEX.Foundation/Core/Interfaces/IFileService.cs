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
        byte[] ReadFileContent(string path);
        string ReadAllTextFromAsset(string path);
        void DeleteDirectoryFiles(string dirPath);
        /// <summary>
        /// Packs the files matching the pattern in the folders, in the order given, into the zip,
        /// up to maxZipFileSize bytes (0: no limit).
        /// </summary>
        void PackFiles(string zipFile, List<string> dirs, string filePattern, int maxZipFileSize);
        /// <summary>
        /// Packs the listed files (isFileList) into the zip, up to maxZipFileSize bytes (0: no
        /// limit).
        /// </summary>
        void PackFiles(string zipFile, List<string> files, int maxZipFileSize, bool isFileList);
    }
}
