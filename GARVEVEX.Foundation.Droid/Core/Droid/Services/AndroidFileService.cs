using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Android.App;
using GARVEVEX.Foundation.Core.Interfaces;

namespace GARVEVEX.Foundation.Core.Droid.Services
{
    /// <summary>
    /// The app's private files folder, its public (external) files folder and its APK assets.
    /// </summary>
    public class AndroidFileService : IFileService
    {
        public string GetPrivatePath() => Application.Context.FilesDir.Path;

        public string GetPublicPath() => Application.Context.GetExternalFilesDir(null).Path;

        public string GetPublicPath(string dirName, bool create)
        {
            var path = Path.Combine(GetPublicPath(), dirName);
            if (create)
                Directory.CreateDirectory(path);
            return path;
        }

        public void CreateAbsPath(string absPath) => Directory.CreateDirectory(absPath);

        public string ReadAllText(string path) => File.ReadAllText(path);

        /// <summary>
        /// Makes the file's folder when it is not there yet (the shared stop messages go to a
        /// folder that nothing else makes).
        /// </summary>
        public void WriteAllText(string path, string contents)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, contents);
        }

        public bool FileExists(string path) => File.Exists(path);

        public byte[] ReadFileContent(string path) => File.ReadAllBytes(path);

        public string ReadAllTextFromAsset(string path)
        {
            using (var reader = new StreamReader(Application.Context.Assets.Open(path)))
                return reader.ReadToEnd();
        }

        public void DeleteDirectoryFiles(string dirPath)
        {
            if (!Directory.Exists(dirPath))
                return;
            foreach (var file in Directory.GetFiles(dirPath))
                File.Delete(file);
        }

        public void PackFiles(string zipFile, List<string> dirs, string filePattern, int maxZipFileSize)
        {
            var files = dirs.Where(Directory.Exists).SelectMany(dir => Directory.GetFiles(dir, filePattern)).ToList();
            PackFiles(zipFile, files, maxZipFileSize, true);
        }

        /// <summary>
        /// Files are added in order; the first one that would take the zip past maxZipFileSize
        /// ends the packing (0: no limit).
        /// </summary>
        public void PackFiles(string zipFile, List<string> files, int maxZipFileSize, bool isFileList)
        {
            if (File.Exists(zipFile))
                File.Delete(zipFile);
            using (var zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
            {
                long size = 0;
                foreach (var file in files.Where(File.Exists))
                {
                    size += new FileInfo(file).Length;
                    if (maxZipFileSize > 0 && size > maxZipFileSize)
                        break;
                    zip.CreateEntryFromFile(file, Path.GetFileName(file), CompressionLevel.Optimal);
                }
            }
        }
    }
}
